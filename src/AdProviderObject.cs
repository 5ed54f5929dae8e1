/*
 * Empty component; it declares no fields or methods and adds nothing.
 */
using System;
using System.Security;

using UnityEngine;


[Serializable]
public class AdProviderObject : MonoBehaviour
{
	
}
