/*
 * Tracks whether a tangram piece is inside this object's trigger volume: entering sets a flag,
 * exiting clears it, and pieceOutOfBound returns that flag.
 */
using UnityEngine;

[System.Serializable]
public class TangramBoundScript : MonoBehaviour {
	
	private bool outBoundCollider = false;
	
	public virtual bool pieceOutOfBound () {
		return outBoundCollider;
	}
    
    private void OnTriggerEnter ( Collider other ) {
        TangramPieceScript tangramPieceObj = (TangramPieceScript) other.gameObject.GetComponent("TangramPieceScript");
        
        // Colliders without a TangramPieceScript leave the flag as it is.
        if (tangramPieceObj != null) {
            outBoundCollider = true;
        }
    }
    
    private void OnTriggerExit ( Collider other ) {
        TangramPieceScript tangramPieceObj = (TangramPieceScript) other.gameObject.GetComponent("TangramPieceScript");
        
        if (tangramPieceObj != null) {
            outBoundCollider = false;
        }
    }
}
