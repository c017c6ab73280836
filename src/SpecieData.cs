/*
 * Plain holder of a species name and speed, with no logic.
 */
using manager;
using util;
using UnityEngine;

public class SpecieData
{
	public string name;

	public float speed;

	public SpecieData ()
	{
	}
}
