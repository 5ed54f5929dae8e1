/*
 * Empty component with no members, so attaching it has no effect.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class AdsManager : MonoBehaviour
{
	
}
