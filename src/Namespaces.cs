// Namespaces that files of the game import but that hold nothing they use.
namespace GameUtils { }
namespace mcs { }
namespace UnityEngine.UI { }
