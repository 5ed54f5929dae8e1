using System;
using UnityEngine;

/**
 * This script is used for all templates, to detect
 * whether or not a decent pice is overlapping with
 * the given template piece  
 */
[Serializable]
public class TangramTemplatePiece : MonoBehaviour
	{
		private int collidedPieces = 0;
		private string collidedObj;
		
		public virtual
		int getCollidedPieces()
		{
			return collidedPieces;
		}
		
		void OnTriggerEnter(Collider other)
		{
			// Only objects carrying a TangramMeshScript count, so edge points and other colliders
			// do not fill a slot.
			TangramMeshScript meshScript = (TangramMeshScript)other.gameObject.GetComponent(typeof(TangramMeshScript));
			if (meshScript != null)
			{
				collidedPieces = collidedPieces + 1;
				collidedObj = other.gameObject.name;
			}
		}
		
		void OnTriggerExit(Collider other)
		{
			TangramMeshScript meshScript = (TangramMeshScript)other.gameObject.GetComponent(typeof(TangramMeshScript));
			if (meshScript != null)
			{
				collidedPieces = collidedPieces - 1;
				// Clears the name even if another piece is still inside, so it holds only the most
				// recent entry.
				collidedObj = string.Empty;
			}
		}
}
