/*
 * Drives one floor tile of a grid: it tints the tile's parts, plays a fall animation forward or in
 * reverse, and shows a rotatable arrow. Tiles with column set ignore tinting and collapsing but
 * still show arrows. reset calls the three display methods in turn to return a tile to its idle
 * look, and remove destroys it.
 */
using UnityEngine;

[System.Serializable]
public class FallingFloorTile : MonoBehaviour
{
    /// <summary>
    /// Marks a tile that enlite and collapse leave untouched.
    /// </summary>
    public bool column;
    public int xPos;
    public int zPos;

    /// <summary>
    /// Last direction passed to showArrow; NONE after Start or after the arrow is hidden.
    /// </summary>
    public ArrowDirection arrowDirection;
    public bool collapsed;

    public GameObject arrow;
    public GameObject[] parts;


    public virtual void Start()
    {
        arrowDirection = ArrowDirection.NONE;
        collapsed = false;
    }

    /// <summary>
    /// Only exact green or red tint the parts, to light green or light red; any other colour with
    /// status true leaves them as they are, and status false turns every part white.
    /// </summary>
    public virtual void enlite(bool status, Color col)
    {
        
        if (!column)
        {
            if (status)
            {
                foreach (GameObject part in parts)
                {
                    if (col == Color.green)
                    {
                        part.renderer.material.color = new Color(0.67f, 0.97f, 0.66f);
                    }
                    else if (col == Color.red)
                    {
                        part.renderer.material.color = new Color(1, 0.3f, 0.3f);
                    }
                }
            }
            else foreach (GameObject part in parts) part.renderer.material.color = Color.white;
        }
          
    }

     
	public virtual void collapse (bool status)
	{
		if (!column) 
			{	
				collapsed = status;

				if (collapsed)	
				{	
					// Rewinds to the first frame and plays at 1.5x, so the tile falls from
					// standing.
					animation["TileFall"].time = 0;
					animation["TileFall"].speed = 1.5f;
					animation.Play();
				}
                else
				{	
					// Starts from the last frame with negative speed so the fall plays backward
					// and raises the tile at 1.3x.
					animation["TileFall"].time = animation["TileFall"].length;				

					animation["TileFall"].speed = -1.3f;
					animation.Play();

				}


			}

	}

    
    public virtual void showArrow(bool status, ArrowDirection direction) {	

		arrow.renderer.enabled = status;

		// Sets only the Y angle (UP 90, RIGHT 180, DOWN 270, LEFT 0); NONE keeps the current
		// rotation but is still recorded below.
		if (direction == ArrowDirection.UP){														arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x,90,arrow.transform.eulerAngles.z);}
		else if (direction == ArrowDirection.RIGHT){												arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x,180,arrow.transform.eulerAngles.z);}
		else if (direction == ArrowDirection.DOWN){											arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x,270,arrow.transform.eulerAngles.z);}
		else if (direction == ArrowDirection.LEFT){												arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x,0,arrow.transform.eulerAngles.z);}
		arrowDirection = direction;

	}

    
    public virtual void showArrow(bool status) {	

		arrow.renderer.enabled = status;

		// Showing the arrow again keeps the previous direction; only hiding it clears the
		// direction.
		if (!status) arrowDirection = ArrowDirection.NONE;

	}

	public virtual void remove() {

		// Destroy takes effect at the end of the frame, so the tween stop below still reaches the
		// object.
		Destroy(gameObject);
		iTween.Stop(gameObject);
  

	}


	public  virtual void reset(){

		enlite(false,Color.white);
		
		// Guarded so a tile that is standing does not play the reverse rise animation.
		if (collapsed) collapse(false);

		showArrow(false);
	}



	public virtual void elevate(GameObject elevatorPrefab){}
}
