/// <summary>
/// The mob states CsMobType3 compares; the values are the states 0..8 that CsMobType4 keeps as
/// literals (its status comment) and Mob_Status names.
/// </summary>
enum CsMob
{
	ACTION_STAY              = 0,
	ACTION_MOVE              = 1,
	ACTION_ATK               = 2,
	ACTION_DAMAGE_NORMAL     = 3,
	ACTION_DOWNATTACK_DAMAGE = 4,
	ACTION_ROCKETPUNCH       = 5,
	ACTION_NORMAL_TRANS      = 6,
	ACTION_DEAD              = 7,
	ACTION_DEAD_VELOCITY     = 8,
};
