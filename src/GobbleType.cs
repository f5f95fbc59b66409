/*
 * Defines six named categories; Message is zero and each later value is one higher.
 */
using UnityEngine;

public enum GobbleType
{
	Message,

	Grubs,

	Berry,

	Poison,

	Enemy,

	Flower,

}
