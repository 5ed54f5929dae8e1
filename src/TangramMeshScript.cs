/*
 * Counts trigger overlaps between a piece's mesh and any collider not parented to the assigned
 * template. Enter raises the count and sets the flag; exit lowers it and clears the flag at zero.
 * TangramPieceScript sets the template in Start.
 */
using System;
using UnityEngine;

/**
 * This script detects if a piece is currently overlapped,
 * or intersecting 
 */
[Serializable]
public class TangramMeshScript : MonoBehaviour
	{
		public GameObject template;
		private bool overlapped = false;
		private int colidedPieces = 0;
		private int outOfBoundsCount = 0;

		public virtual
		bool getOverlapState()
		{
			return overlapped;
		}
			
		public virtual
		void OnTriggerEnter (Collider other)
		{
			GameObject otherGameObject = other.transform.gameObject;
			GameObject parent = null;
			// A collider with no parent always counts as an overlap.
			if (otherGameObject.transform.parent)
				parent = otherGameObject.transform.parent.gameObject;
			if (parent == null || parent != template) {
				overlapped = true;	
				colidedPieces++;
			}			
		}
				
		public virtual
		void OnTriggerExit (Collider other)
		{
			GameObject otherGameObject = other.transform.gameObject;
			GameObject parent = null;
			if (otherGameObject.transform.parent)
				parent = otherGameObject.transform.parent.gameObject;
			if (parent == null || parent != template) {
				colidedPieces--;
				if (colidedPieces == 0)
					overlapped = false;
			}
		}
	}
