/*
 * Connects to Photon on the first Update, joins a random room and, once in a room, spawns the
 * networked player from Resources. It then makes sure a container holding NetworkDataHendler
 * exists and destroys itself. Control moves through Photon callbacks: OnConnectedToMaster joins a
 * random room, OnJoinRandomFailed creates a room, and OnJoinedRoom spawns the player. Debug builds
 * use game version dev and others use 1, so the two kinds of build are kept in separate
 * matchmaking pools.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

namespace PhotonForAndroid
{
    public class InitServer : MonoBehaviourPunCallbacks
    {
        [SerializeField]
        private string playerPathInResources = "PhotonForAndroid/photonPlayer";

        bool connected = false;

        public static GameObject player;


        public override void OnJoinedRoom() //execute after connection and room joining
        {
            // The prefab path is relative to a Resources folder, and the player spawns at this
            // object's position and rotation in group 0.
            player = PhotonNetwork.Instantiate(
                playerPathInResources,
                transform.position, transform.rotation, 0);

            player.name = "Player";
            player.tag = "Player";
            InitImportantData();
            Destroy(gameObject);
        }

        void InitImportantData()
        {
            // The lookup is by name, so a container left from an earlier join is reused rather
            // than duplicated.
            if (GameObject.Find("PHOTON CONTAINER") == null)
            {
                GameObject photonContainer = new GameObject("PHOTON CONTAINER");

                photonContainer.AddComponent<NetworkDataHendler>();
            }
        }


        bool _inited;
        void Update()
        {
            if (!this._inited)
            {
                this._inited = true;
                this.ConnectToServerAndRoom();
            }
        }

        public bool Connected => PhotonNetwork.InRoom;

        public void DisconnectFromServerAndRoom()
        {
            PhotonNetwork.Disconnect();
        }

        public void ConnectToServerAndRoom()
        {
            if (PhotonNetwork.IsConnected == false)
            {
                PhotonNetwork.ConnectUsingSettings();
                PhotonNetwork.GameVersion = this.CoOpVersion;
            }
            else
            {
                // When a connection already exists, the code skips the master callback and joins a
                // room directly.
                PhotonNetwork.JoinRandomRoom();
            }
        }

        private string CoOpVersion => Debug.isDebugBuild ? "dev" : "1";

        public override void OnConnectedToMaster()
        {
            PhotonNetwork.JoinRandomRoom();
        }



        public override void OnJoinRandomFailed(short returnCode, string message)
        {
            Debug.Log("OnJoinRandomFailed");

            RoomOptions roomOptions = new RoomOptions();
            roomOptions.MaxPlayers = 20;


            // A null room name lets the server generate one; the room holds up to 20 players.
            PhotonNetwork.CreateRoom(null, roomOptions, null);
        }
    }
}
