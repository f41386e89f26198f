/*
 * Regenerates play points over time: a coroutine started at Start ticks once per second, counting
 * cuberemaintime down and adding one point each time it runs out, up to 5.
 */
using UnityEngine;
using System.Collections;

public class CsCubeTimeCheck : MonoBehaviour {
	private CsInGamePlayerData csInGamePlayerData;

	void Start() {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

		StartCoroutine(CubeTimeCheck());
	}

	private IEnumerator CubeTimeCheck() {
		bool loop = true;

		yield return null;

		while(loop) {
			if(csInGamePlayerData.classPlayer.userplaypoint < 5) {
				if(csInGamePlayerData.classPlayer.cuberemaintime > 0) {
					csInGamePlayerData.classPlayer.cuberemaintime -= 1;
				}
				else {
					// From 0 points with timer 0, a point arrives at once, then one every 11
					// ticks: 10 countdown ticks plus the refill tick.
					csInGamePlayerData.classPlayer.cuberemaintime = 10;

					if(csInGamePlayerData.classPlayer.userplaypoint < 5) {
						csInGamePlayerData.classPlayer.userplaypoint += 1;
					}
				}
			}
			else {
				// At the cap the timer is held at 0, so a point spent later comes back on the next
				// tick.
				csInGamePlayerData.classPlayer.cuberemaintime = 0;
			}

			yield return new WaitForSeconds(1f);
		}
	}
}
