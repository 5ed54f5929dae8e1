/*
 * Keeps a ball's shadow and specular highlight on the ball's x and y every frame, and can put all
 * three back where they stood when the scene started.
 */
using UnityEngine;


[System.Serializable]
public class BallDropBallScript : MonoBehaviour
{
	public GameObject ballShadow;
	public GameObject ballSpecular;
		
	public GameObject ball;
	
	/// <summary>
	/// Captured once in Start, so resetBall needs Start to have run first or it writes zero
	/// vectors.
	/// </summary>
	private Vector3 ballInitPos;
	private Vector3 ballSpecularInitPos;
	private Vector3 ballShadowInitPos;
	
	private float dissapearSpeed = 0.5f;
	
	public virtual void Start()
	{
		ballInitPos = ball.transform.position;
		ballSpecularInitPos = ballSpecular.transform.position;
		ballShadowInitPos = ballShadow.transform.position;
	}

	/// <summary>
	/// Runs after every Update, so the overlays follow the ball's final position for the frame; the
	/// shadow keeps its own z and the specular sits 0.01 lower in z than the ball.
	/// </summary>
	public virtual void LateUpdate()
	{
		ballShadow.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, ballShadow.transform.position.z);
    	ballSpecular.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, ball.transform.position.z - 0.01f);
  	}
  	
   	public virtual void resetBall()
	{
    	ball.transform.position = ballInitPos;
    	ballSpecular.transform.position = ballSpecularInitPos;
    	ballShadow.transform.position = ballShadowInitPos;
	}
}
