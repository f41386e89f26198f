/*
 * Value-type record of one scroll entry: its IDs, parent, child count and open flag.
 */
using UnityEngine;

public struct ScrollItem
{
	public bool isOpen;
	public int parentID;
	public int ID;
	public int childCount;
	public string strID;
}
