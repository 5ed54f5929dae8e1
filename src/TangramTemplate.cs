using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * This script is attached to the TangramTemplate,
 * the one that has already been snapped.
 */

[Serializable]
public class TangramTemplate : MonoBehaviour
	{
			private List<TangramTemplatePiece> childScripts;
			
			public virtual
			void Awake()
			{
				// Every direct child must carry a TangramTemplatePiece, or checkForSolution will
				// hit a null entry.
				childScripts = new List<TangramTemplatePiece>();
				foreach(Transform child in gameObject.transform)
				{
					childScripts.Add((TangramTemplatePiece)child.GetComponent(typeof(TangramTemplatePiece)));
				}
			}
			
			/**
			 * this is used to detect if all children have pieces
			 * inside them, and then flag the solution
			 * as successful 
			 */
			public virtual
			bool checkForSolution()
			{		
				// A template with no children counts as solved at once.
				for(int i =0; i<childScripts.Count;i++)
				{
					// One slot with no piece in it is enough to reject the solution.
					if(childScripts[i].getCollidedPieces() <= 0)
					{
						return false;
					}
				}
					
				return true;
			}
}
