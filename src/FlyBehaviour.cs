using UnityEngine;
using UnityEngine.UI;

public class FlyBehaviour : GenericBehaviour
{
	public static FlyBehaviour instance;

	public GameObject findParticle;
	public GameObject flyParticle;
	public GameObject energyPart;
	public GameObject mainParticle;
	public GameObject flyyButton;
	public GameObject pickUpButton; 

	public string flyButton = "Fly";
	public float flySpeed = 4.0f;
	public float sprintFactor = 2.0f;
	public float flyMaxVerticalAngle = 60f;
	public float Totalime = 30f;
	public float PickUpDelay = 1f;

	public Image TimeBar;
	

	private int flyBool;
	private bool fly=false;


	public Vector3 PickUpObjectPosition;
	public Vector3 PickUpObjectRotation;

	private int Minutes;
	private int Seconds;

	public float TimeForBar;


	private Animator anim;                          // Reference to the animator component.
	private CapsuleCollider col;                    // Reference to the capsule collider component.
	public bool IsFly;
	public float distanceValue;
	public GameObject[] IronCenter;
	public GameObject[] endParticles;
	private GameObject temp;
	// Start is always called after any Awake functions.
	void Start()
	{ 
		instance = this;
		IsFly = true;
		// Set up the references.
		flyBool = Animator.StringToHash("Fly");

		col = GetComponent<CapsuleCollider>();
		// The starting energy is kept as the full-bar reference, before Totalime starts draining.
		TimeForBar = Totalime;
		anim = GetComponent<Animator>();
		// Subscribe and register this behaviour as the fly behaviour.
		behaviourManager.SubscribeBehaviour (this);

	}

	public void FlyEnable()

	{
		findParticle.SetActive (false);
		flyParticle.SetActive (false);
		energyPart.SetActive (false);
		// The particles are switched off here and switched back on by Update on the next frame
		// while flying.
		fly = !fly;
	}
	// Update is used to set features regardless the active behaviour.
	public void Update ()
	{
		
		if (fly == true) {
			findParticle.SetActive (true);
			flyParticle.SetActive (true);
			energyPart.SetActive (true);
			GameTimer ();
			if (IsFly)
				Onwait ();
		} else {
			Refill();
		}

		// swap flying state
		if ((ControlFreak2.CF2Input.GetButtonDown(flyButton)) && !behaviourManager.IsOverriding()
			&& !behaviourManager.GetTempLockStatus(behaviourManager.GetDefaultBehaviour))

		{
			FlyEnable ();
			// Unlock the player from gravity.
			behaviourManager.UnlockTempBehaviour(behaviourManager.GetDefaultBehaviour);
			// Negate boolean value.
			behaviourManager.GetRigidBody.useGravity = !fly;
			
			if (fly == true)
				behaviourManager.RegisterBehaviour(this.behaviourCode);
			else
			{
				// Direction 1 is the Y axis, so the capsule stands upright again.
				col.direction = 1;
				behaviourManager.GetCamScript.ResetTargetOffsets();
				behaviourManager.UnregisterBehaviour(this.behaviourCode);	
			}
		}

		// Override fly variable value if the current active behaviour it's not fly.
		fly = fly && behaviourManager.IsCurrentBehaviour(this.behaviourCode);

		// Assign Fly state on the animator.
		behaviourManager.GetAnim.SetBool (flyBool, fly);


	}

	// Behaviour Manager will call this function when this behaviour override the active one.
	public override void OnOverride()
	{
		col.direction = 1;
	}

	// LocalFixedUpdate overrides the virtual function of the base class.
	public override void LocalFixedUpdate ()

	{
		behaviourManager.GetCamScript.SetMaxVerticalAngle(flyMaxVerticalAngle);

		// Call flyManagement function.
		FlyManagement (behaviourManager.GetH, behaviourManager.GetV);
	}

	// Handle the whole fly management.
	void FlyManagement(float horizontal, float vertical)
	{
		// Compute move direction.
		Vector3 direction = Rotating (horizontal, vertical);
		// Acceleration mode ignores mass. With flySpeed 4 a unit direction gives 400 units/s², or
		// 800 while sprinting with the default factor of 2.
		behaviourManager.GetRigidBody.AddForce(direction * flySpeed * 100 * 
			(behaviourManager.IsSprinting() ? sprintFactor : 1f), ForceMode.Acceleration);

			
	
	}
		

	// Rotate the player to match correct orientation.
	Vector3 Rotating(float horizontal, float vertical)
	{
		// Get camera forward direction.
		Vector3 forward = behaviourManager.playerCamera.TransformDirection(Vector3.forward);
		// Normalize forward vector.
		forward = forward.normalized;

		// Perpendicular to forward in the horizontal plane; forward (0,0,1) gives right (1,0,0).
		// Any vertical part of forward is dropped here.
		Vector3 right = new Vector3(forward.z, 0, -forward.x);

		// Determine the direction the player will face based on input and the camera's right vector.
		Vector3 targetDirection = forward * vertical + right * horizontal;

		// Lerp current direction to calculated target direction.
		if(behaviourManager.IsMoving() && targetDirection != Vector3.zero)
		{
			Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

			Quaternion newRotation = Quaternion.Slerp(behaviourManager.GetRigidBody.rotation, 
				targetRotation, behaviourManager.turnSmoothing);
			
			behaviourManager.GetRigidBody.MoveRotation(newRotation);
			behaviourManager.SetLastDirection(targetDirection);
		}
		// If idle, Ignore current camera facing and consider last moving direction.
		if(!(Mathf.Abs(horizontal) > 0.2 || Mathf.Abs(vertical) > 0.2))
		{
			// Smooth out the transition to idle.
			behaviourManager.Repositioning();
			col.direction = 1;
		} 
		else
		{
			// While moving, the capsule lies along the Z axis to match the flying pose.
			col.direction = 2;
		}
		return targetDirection;
	}

	public void GameTimer()
	{			
		if (Totalime > 0) {
			Totalime -= Time.deltaTime;
			// The fill is the remaining share of full energy; 15 of 30 seconds gives 0.5.
			TimeBar.fillAmount = Totalime / TimeForBar;
		} else {
			// Running out of energy lands the player the same way the fly button does: gravity
			// back on, upright collider, camera offsets reset.
			fly = false;
			findParticle.SetActive (false);
			flyParticle.SetActive (false);
			energyPart.SetActive (false);
			behaviourManager.UnlockTempBehaviour(behaviourManager.GetDefaultBehaviour);
			behaviourManager.GetRigidBody.useGravity = !fly;
			col.direction = 1;
			behaviourManager.GetCamScript.ResetTargetOffsets();
			behaviourManager.UnregisterBehaviour(this.behaviourCode);	
		}
	}

	public void Refill()
	{
		// Refilling stops once the bar reads full.
		if (TimeBar.fillAmount < 1) {
			Totalime += Time.deltaTime;
			TimeBar.fillAmount = Totalime / TimeForBar;
		}
	}

	public void Onwait()
	{
		if (Preferences.Instance.Level == 1 && IsFly) {
			DestinationScript.instance.otherHint.gameObject.SetActive(false);
			DestinationScript.instance.flyBtn.SetActive(false);
			DestinationScript.instance.otherWait();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "pick") {
			anim.SetFloat ("Speed", 0f);
			// The item is held until Position runs, so tagged colliders need a PickUpObject.
			temp = other.GetComponent<PickUpObject> ().PicablObject;
			other.gameObject.SetActive (false);
			flyyButton.SetActive (false);
			pickUpButton.SetActive (true);
			// Movement stays frozen until Position turns it back on.
			GetComponent<BasicBehaviour> ().enabled = false;
		}
	}

	public void OnPickUp()

	{
		anim.SetBool ("Pick",true);
		// The delay lets the pick animation play before the item is attached.
		Invoke ("Position", PickUpDelay);
	}

	void Position()
	{
		print (IronCenter[Preferences.Instance.Level-1]);
		// Level is 1-based, so level 1 uses index 0; IronCenter and endParticles need one entry
		// per level.
		temp.transform.parent = IronCenter [Preferences.Instance.Level - 1].transform;
		temp.GetComponent<Animator> ().enabled = false;
		temp.transform.localPosition = new Vector3 (0f, 0f, 0f);
		temp.transform.localRotation = Quaternion.identity;
		flyyButton.SetActive (true);
		pickUpButton.SetActive (false);
		endParticles [Preferences.Instance.Level - 1].SetActive (true);
		temp = null;
		GetComponent<BasicBehaviour> ().enabled = true;
	}
}
