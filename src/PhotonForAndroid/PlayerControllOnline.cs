/*
 * Drives a networked player. The locally owned instance takes over the main camera and turns touch
 * input into turning, camera pitch and forward walking. Copies owned by other clients instead move
 * smoothly toward received poses through transformLerp. The local instance sends the name typed in
 * GUIEnterName once, as a buffered RPC that sets the name label on every copy. The static
 * CanControl flag pauses Update for every instance at once.
 */
using Photon.Pun;
using UnityEngine;

namespace PhotonForAndroid
{
    public class PlayerControllOnline : MonoBehaviourPunCallbacks
    {
        private static bool canControl = true;
        public static float Sensitivity_CameraSlideRotation = 0.35f;
        public Material fontMaterial;
        private float rotation_speed_divider = 70f;
        private int downHorAngleLimiter = 40;
        private int upHorAngleLimiter = 40;
        private float rotation_speed_divider_Android = 50f;
        private float moveSpeed = 2f;
        private int rotateMultiplerHorPC = 5;
        public TransformLerp transformLerp = new TransformLerp();

        public GameObject name_text;

        public GameObject cameraPivitPointObj;
        public GameObject cameraPivitPointObjSt;

        [SerializeField]
        private Vector3 cameraOffsetFromPlayer = new Vector3(0, 2, -3);

        private Vector3 starCamRot;
        private Vector3 curentCamPivitPointPos;

        private Transform transformMy;

        bool nameWasSend = false;

        /// <summary>
        /// Runs through Photon on every copy of this player; AllBuffered keeps the call so that
        /// clients joining later also receive the name.
        /// </summary>
        [PunRPC]
        void SetName(string name)
        {
            name_text.GetComponent<TextMesh>().text = name;
        }

        private void FixedUpdate()
        {
            // Polls every physics step until a name has been entered; nameWasSend limits the RPC
            // to one send.
            if (photonView.IsMine && (nameWasSend == false) )
                if(GUIEnterName.Instance.wasEntaredName == true)
                {
                    nameWasSend = true;
                    photonView.RPC("SetName", RpcTarget.AllBuffered, new object[] { GUIEnterName.Instance.playerName });
                }
        }


        /// <summary>
        /// Assigned in Start of every instance, local or remote, so it refers to whichever instance
        /// started last.
        /// </summary>
        private static PlayerControllOnline instance;
        public static PlayerControllOnline Instance
        {
            get
            {
                return instance;
            }
        }
        [HideInInspector]
        public GameObject goThis;
        public static bool CanControl
        {
            get
            {
                return canControl;
            }
            set
            {
                canControl = value;
            }
        }
        private void ShowAdd()
        {
        }

        private void Start()
        {
            ShowAdd();
            instance = this;
            goThis = this.gameObject;
            transformMy = transform;

            name_text.GetComponent<TextMesh>().font.material = fontMaterial;

            // The local player hides its own label and records the camera's starting angles as the
            // base for pitch. It then parents the camera to itself so the camera follows its
            // movement and turns.
            if (photonView.IsMine == true)
            {
                name_text.SetActive(false);
                cameraObj = Camera.main.gameObject;
                starCamRot = cameraObj.transform.eulerAngles;
                curentCamPivitPointPos = cameraPivitPointObj.transform.localPosition;
                cameraObj.transform.parent = this.transform;
                UpdateLinkedCamera();
                instance = this;
            }
            else
            {
                // Remote copies start far away at (-999, -999, -999) until transformLerp moves
                // them.
                this.gameObject.name = "marionetka_";
                transform.position = new Vector3(-999, -999, -999);
            }
        }
        private void FixedUpdate1111()
        {

        }
        private void Update()
        {
            // Local input and remote smoothing both stop while CanControl is false.
            if (canControl)
            {
                if (photonView.IsMine == true)
                {
                        AndroidMove();
                }
                else
                {
                    transformLerp.LerpProcessing(transformMy);                  
                }
              }
        }

        GameObject cameraObj;

        /// <summary>
        /// Accumulated pitch input, which RotateCameraVerticly keeps between -40 and +40.
        /// </summary>
        float rotatedSumm = 0;
        private void UpdateLinkedCamera()
        {
            cameraObj.transform.rotation = cameraPivitPointObj.transform.rotation;
            cameraObj.transform.position = cameraPivitPointObj.transform.position;
        }
        /// <summary>
        /// Applies a pitch step only if the running total stays inside the limits, rejecting the
        /// whole step rather than clamping it. At rotatedSumm 38, a step of 3 (total 41) is
        /// dropped, while a step of 1.5 is taken and lowers Euler x by 1.5. The resulting rotation
        /// combines this pitch with the player's current yaw.
        /// </summary>
        private void RotateCameraVerticly(float inputAxeY)
        {
            float limit = upHorAngleLimiter;
            if (inputAxeY > 0 && rotatedSumm + inputAxeY < limit)
            {
                starCamRot = new Vector3(starCamRot.x - (inputAxeY), starCamRot.y, starCamRot.z);
                rotatedSumm = rotatedSumm + (inputAxeY);
            }
            limit = downHorAngleLimiter;
            // rotatedSumm - -(inputAxeY) equals rotatedSumm + inputAxeY, so a negative step is
            // taken only while the total stays above -40.
            if (inputAxeY < 0 && rotatedSumm - -(inputAxeY) > -limit)
            {
                starCamRot = new Vector3(starCamRot.x + -(inputAxeY), starCamRot.y, starCamRot.z);
                rotatedSumm = rotatedSumm - -(inputAxeY);
            }
          
            Vector3 tar = new Vector3(starCamRot.x, transform.rotation.eulerAngles.y, starCamRot.z);
            Camera.main.transform.rotation = Quaternion.Euler(tar);
        }

        /// <summary>
        /// Each touch is handled according to the screen half it falls in. Screen.width / 2 is
        /// integer division, so on a 1921 px wide screen the split is at x = 960.
        /// </summary>
        private void AndroidMove()
        {
            foreach (Touch touch in Input.touches)
            {
                // Right half: a horizontal slide turns the player and a vertical slide pitches the
                // camera, both scaled by Sensitivity_CameraSlideRotation.
                if (touch.position.x > Screen.width / 2)
                {
                    transformMy.Rotate(0, ( IndependentSlide.X_SpeedDependent(touch) * Sensitivity_CameraSlideRotation),0);
                    RotateCameraVerticly(
                        
                            (IndependentSlide.Y_SpeedDependent(touch)) * Sensitivity_CameraSlideRotation);
                }
                else
                {
                    
                    if (touch.phase == TouchPhase.Began) // Ходим только при нажатии на джойстик
                    {
                        LevelManagerRoom1Online.Instance.PlayWalkAnimation();
                    }
                    if (touch.phase == TouchPhase.Ended) // Не ходим, если нажасие закончилось
                    {
                        LevelManagerRoom1Online.Instance.PlayIdleAnimation();
                    }
                    // Every left-half touch moves the player forward along its own facing at
                    // moveSpeed units per second, in every frame including the Began and Ended
                    // ones; two such fingers move it twice as fast.
                    transformMy.Translate(0, 0, moveSpeed * Time.deltaTime);
                }
            }
        }
        private void ControllMovement_PC()
        {
            float speed = moveSpeed;
            if (Input.GetKey(KeyCode.W))
            {
                this.transformMy.Translate(0, 0, speed * Time.deltaTime);
            }
            if (Input.GetKeyDown(KeyCode.W))
            {
                LevelManagerRoom1Online.Instance.PlayWalkAnimation();
            }
          
            if (Input.GetKeyUp(KeyCode.W))
            {
                LevelManagerRoom1Online.Instance.PlayIdleAnimation();
            }
            this.transformMy.Rotate(0, Input.GetAxis("Mouse X") * rotateMultiplerHorPC, 0);
        }

    }
}
