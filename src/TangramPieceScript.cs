using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * this script is attached to the root gameobject, "TangramPiece"
 * which holds all other objects, like mesh, etc.
 */
[Serializable]
public class TangramPieceScript : MonoBehaviour{
		public List<GameObject> edgeList;
		public Vector3 prevPosition;
		public GameObject template;
		private TangramMeshScript tangramMeshScript;
		
		public virtual
		void Start()
		{
			// Children named "EdgePoint" are edge markers; every other child is expected to carry
			// a TangramMeshScript, otherwise the cast yields null and the next line throws.
			edgeList = new List<GameObject> ();
			foreach(Transform child in transform)
			{
				if(child.gameObject.name== "EdgePoint")
				{
					edgeList.Add(child.gameObject);
				}
				else
				{
					tangramMeshScript = (TangramMeshScript)child.GetComponent("TangramMeshScript");
					// Passes the template down so the mesh can ignore collisions with template
					// slots.
					tangramMeshScript.template = template;
				}
			}
		}
		
		public virtual
		bool getOverlapState()
		{
			// Only valid after Start has found the mesh child.
			return tangramMeshScript.getOverlapState();
		}
}
