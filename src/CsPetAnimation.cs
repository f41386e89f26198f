/*
 * Plays a pet's clips, each named as the object's name plus a suffix. Init sets idle and run to
 * loop and sets jump and drop to play once. PetAnimation maps "Run", "Jump" and "Drop" to those
 * clips, and any other string plays nothing.
 */
using UnityEngine;

public class CsPetAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init()
	{
		animation[this.gameObject.name + "_idle"].wrapMode = WrapMode.Loop;
		animation[this.gameObject.name + "_run"].wrapMode = WrapMode.Loop;
		animation[this.gameObject.name + "_jump"].wrapMode = WrapMode.Once;
		animation[this.gameObject.name + "_drop"].wrapMode = WrapMode.Once;
	}
	
	public void PetAnimation(string ani)
	{
		switch(ani)
		{
			case "Run":
					animation.Play(this.gameObject.name + "_run");
				break;
			case "Jump":
					animation.Play(this.gameObject.name + "_jump");
				break;
			case "Drop":
					animation.Play(this.gameObject.name + "_drop");
				break;
		}
	}
}
