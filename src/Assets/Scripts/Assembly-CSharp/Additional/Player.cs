/*
 * The player-controlled Animal keeps one static Player instance. Each frame it feeds the
 * cross-platform Horizontal and Vertical axes into its MoveAbility's moveDirection.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : Animal
{
	private static Player instance;
    MoveAbility moveAbility;
	
	public static Player Instance
    {
        get
        {
            return instance;
        }
    }
	
	[SerializeField] Vector2 joystick;

    void Awake()
    {
        // A second Player only logs a message; the first one stays the instance.
        if (instance != null && instance != this)
            Debug.Log("There is more than one player in scene!");
        else
            instance = this;

        base.Awake();
    }

	// Use this for initialization
	void Start () {
        // Update writes to this every frame, so the Animal must have a MoveAbility.
        moveAbility = GetAbility<MoveAbility>();
    }

    protected override void Update()
    {
	    base.Update();

	    joystick = new Vector2(CrossPlatformInputManager.GetAxis("Horizontal"),
            CrossPlatformInputManager.GetAxis("Vertical"));

        moveAbility.moveDirection = joystick;

    }
}
