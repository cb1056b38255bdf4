/*
 * Moves and turns the player and makes the main camera follow a pivot object. Update reads
 * keyboard or simulated on-screen input and chooses at most one action per frame, in the order
 * forward, back, left, right. It then eases the camera toward the pivot. FixedUpdate casts a
 * 3-unit ray from a fixed reference object and moves the pivot to a point near any hit; when
 * nothing is hit, the pivot drifts back to its starting local position. The static CanControl flag
 * pauses both methods, and on-screen buttons feed one-shot simulated key presses.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public GameObject cameraPivitPointObj;
    public GameObject cameraPivitPointObjSt;
    private float camRotCurentAngle;
    private int rotatedSumm;
    private int curentAdditionalRot;
    private Vector3 starCamRot;
    private Vector3 curentCamPivitPointPos;

    private static PlayerControl instance;
	public static PlayerControl Instance
	{
		get
		{
			// Logs an error but still returns null if read before Start has run.
			if (instance == null) 
			{
				Debug.LogError("Instance == null");
			} 
			return instance;
		}
	}


    /// <summary>
    /// Static, so the value is shared by every instance and outlives any one of them.
    /// </summary>
    private static bool canControl = true;
    public static bool CanControl
    {
        set
        {
            canControl = value;
        }
        get
        {
            return canControl;
        }
    }


    public void Render(bool _bFlag)
    {
        // Requires a child douson with children body and head that each carry a Renderer; a
        // missing child makes Find return null and the call throw.
        transform.Find("douson").Find("body").GetComponent<Renderer>().enabled = _bFlag;
        transform.Find("douson").Find("head").GetComponent<Renderer>().enabled = _bFlag;

        // Switching off the collider and gravity together with rendering keeps a hidden player
        // from colliding or falling.
        GetComponent<Collider>().enabled = _bFlag;
        GetComponent<Rigidbody>().useGravity = _bFlag;
    }

    Vector3 targetMovePosition;
    public Vector3 TargetMovePosition
    {
        set
        {
            targetMovePosition = value;
        }
    }

    GameObject cameraObj;

    public float moveSpeed = 5;
    public float rotateSpeed = 6;

    public int rotateMultiplerHor = 5;
    public int rotateMultiplerVert = 1;

    public int downHorAngleLimiter = 15;
    public int upHorAngleLimiter = 25;

    GUIControlls guiControlls = new GUIControlls();


    void Start ()
	{
        instance = this;

        // Requires a camera tagged MainCamera; otherwise Camera.main is null.
        cameraObj = Camera.main.gameObject;
        starCamRot = cameraObj.transform.eulerAngles;
        targetMovePosition= transform.position;

        // Remembered so FixedUpdate can return the pivot here when the ray hits nothing.
        curentCamPivitPointPos = cameraPivitPointObj.transform.localPosition;

        guiControlls.EventButtonPressdLeft += SimulateKeyA;
        guiControlls.EventButtonPressdRight += SimulateKeyD;
        guiControlls.EventButtonPressdTop += SimulateKeyW;
        guiControlls.Show();
    }

	
    private void FixedUpdate()
    {
        if (!CanControl)
            return;

        RaycastHit hit;

        // The ray starts at the fixed reference object and runs along its forward axis for up to 3
        // units.
        if (Physics.Raycast(cameraPivitPointObjSt.transform.position, cameraPivitPointObjSt.transform.forward, out hit, 3.0f))
        {
            Vector3 prevPositon = cameraPivitPointObj.transform.position;
            cameraPivitPointObj.transform.position = hit.point;

            // Translate works in the pivot's own space, so this moves it 0.5 units along the
            // pivot's forward axis from the hit point.
            cameraPivitPointObj.transform.Translate(0, 0, 0.5f);
            
            Vector3 cameraDestPosition = cameraPivitPointObj.transform.position;
            cameraPivitPointObj.transform.position = prevPositon;
            cameraPivitPointObj.transform.position = cameraDestPosition;
        }
        else
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. With the default 0.02, each
            // step closes 2% of the remaining gap.
            cameraPivitPointObj.transform.localPosition = Vector3.Lerp(cameraPivitPointObj.transform.localPosition, curentCamPivitPointPos, Time.deltaTime);
        }
    }

    public float runSpeed = 10;
    void Update()
	{
        if (!CanControl)
            return;

        // Because of the else-if chain, forward wins when several keys are held, and moving and
        // turning never happen in the same frame. The || short-circuits, so a simulated flag is
        // only read, and cleared, when its branch is reached; a pending press for S, A or D stays
        // set while an earlier branch wins.
        if ((Input.GetKey(KeyCode.W)) || (Input.GetKey(KeyCode.UpArrow)) || KeySimulatedAFL_W)

        {
            // moveSpeed is in units per second along local z.
            transform.Translate(0, 0, moveSpeed * Time.deltaTime);
        }
        else
        if ((Input.GetKey(KeyCode.S)) || (Input.GetKey(KeyCode.DownArrow)) || KeySimulatedAFL_S)
		{
			transform.Translate(0, 0, - moveSpeed * Time.deltaTime);
		}
		else
        if ((Input.GetKey(KeyCode.A)) || (Input.GetKey(KeyCode.LeftArrow)) || KeySimulatedAFL_A)
        {
            // rotateSpeed is in degrees per second about local y.
            transform.Rotate(0, -rotateSpeed * Time.deltaTime, 0);

        }
        else
        if ((Input.GetKey(KeyCode.D)) || (Input.GetKey(KeyCode.RightArrow)) || KeySimulatedAFL_D)
            transform.Rotate(0f, rotateSpeed * Time.deltaTime, 0);

        // The fixed factor 0.1 per frame closes 10% of the gap each frame, so how fast the camera
        // catches up depends on the frame rate.
        cameraObj.transform.rotation = Quaternion.Slerp(cameraObj.transform.rotation, cameraPivitPointObj.transform.rotation, 0.1f);
        cameraObj.transform.position = Vector3.Lerp(cameraObj.transform.position, cameraPivitPointObj.transform.position, 0.1f);
    }

    #region keySimulationForAndroidControlStick
    bool keySimulated_W;
    /// <summary>
    /// Reading clears the flag, so one SimulateKeyW call yields movement in exactly one Update
    /// where this getter is evaluated. Continuous movement needs a call every frame.
    /// </summary>
    private bool KeySimulatedAFL_W
    {
        get
        {
            bool keyKeyWsimulated = true;
            if (keySimulated_W)
            {
                keySimulated_W = false;
                keyKeyWsimulated = true;
            }
            else
                keyKeyWsimulated = false;

            return keyKeyWsimulated;
        }
    }

    /// <summary>
    /// Set by the on-screen top button. The flag stays pending while CanControl is false, because
    /// Update returns before reading it.
    /// </summary>
    public void SimulateKeyW()
    {
        keySimulated_W = true;
    }

    bool keySimulated_S;
    /// <summary>
    /// Same one-shot pattern as W.
    /// </summary>
    private bool KeySimulatedAFL_S
    {
        get
        {
            bool keyKeySsimulated = true;
            if (keySimulated_S)
            {
                keySimulated_S = false;
                keyKeySsimulated = true;
            }
            else
                keyKeySsimulated = false;

            return keyKeySsimulated;
        }
    }
    public void SimulateKeyS()
    {
        keySimulated_S = true;
    }


    bool keySimulated_A;
    /// <summary>
    /// Same one-shot pattern as W; the on-screen left button calls SimulateKeyA.
    /// </summary>
    private bool KeySimulatedAFL_A
    {
        get
        {
            bool keyKeyAsimulated = true;
            if (keySimulated_A)
            {
                keySimulated_A = false;
                keyKeyAsimulated = true;
            }
            else
                keyKeyAsimulated = false;

            return keyKeyAsimulated;
        }
    }
    public void SimulateKeyA()
    {
        keySimulated_A = true;
    }

    bool keySimulated_D;
    /// <summary>
    /// Same one-shot pattern as W; the on-screen right button calls SimulateKeyD.
    /// </summary>
    private bool KeySimulatedAFL_D
    {
        get
        {
            bool keyKeyDsimulated = true;
            if (keySimulated_D)
            {
                keySimulated_D = false;
                keyKeyDsimulated = true;
            }
            else
                keyKeyDsimulated = false;

            return keyKeyDsimulated;
        }
    }
    public void SimulateKeyD()
    {
        keySimulated_D = true;
    }
    #endregion
}
