using UnityEngine;

public class PlayerMove : MonoBehaviour {

	private bool moveRight;
	private bool moveLeft;
	[HideInInspector]public Transform initialPoint;

	private AudioSource myAudio;

	void Start () {
		//reset the movers
		moveRight = false;
		moveLeft = false;
	}

	void Awake(){
		//get the audio source
		myAudio = GetComponent<AudioSource> ();
	}
	// Update is called once per frame
	void Update () {
		//if move right, move player to the right until the mover is false
		if (moveRight) {
			float d = Vector3.Distance(initialPoint.position,transform.position);
			float angleY = Vector3.Angle (initialPoint.right,transform.position - initialPoint.position);
			// Beyond 5 units, moving right is allowed only while the offset from initialPoint lies
			// over 130 degrees from its right axis, so the player is heading back.
			bool limit = ((d>5f && angleY<=180 && angleY>130) ||(d<=5f));//limita la distancia que se puede alejar 
			if(limit){
				transform.Translate(Vector3.right * Time.deltaTime * 3);

				//Play the audiosource if is not playing
				if(!myAudio.isPlaying)
					myAudio.Play();
			}
			
			}


		//igual para la izquierda
		if (moveLeft) {
			float d = Vector3.Distance(initialPoint.position,transform.position);
			float angleY = Vector3.Angle (initialPoint.right,transform.position - initialPoint.position);
			// Likewise, beyond 5 units, moving left is allowed only while that angle is under 50
			// degrees.
			bool limit = ((d>5f && angleY>=0 && angleY<50)||(d<=5f));
			if(limit){
				transform.Translate(-Vector3.right * Time.deltaTime * 2);

				//Play the audiosource if is not playing
				if(!myAudio.isPlaying)
					myAudio.Play();}
			
		}
	}

	public void Move(bool right){

		// Order matters: moveLeft reads the moveRight just assigned.
		moveRight = moveLeft? false: right;
		moveLeft = moveRight? false:!right;

	}

	public void Stop(bool right){
		
		moveRight = right? false:moveRight;
		moveLeft = !right? false: moveLeft;
		myAudio.Stop ();
	}
}
