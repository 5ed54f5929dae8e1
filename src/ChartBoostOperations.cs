using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class ChartBoostOperations : MonoBehaviour
{

}
