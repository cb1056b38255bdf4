/*
 * Keeps other players' avatars following their owners: Update raises one unreliable event per
 * frame with the local player's ViewID, position and euler angles, and OnEvent finds the view by
 * that ID and hands the values to its PlayerControllOnline's transformLerp. Events are received
 * only while the component is enabled.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace PhotonForAndroid
{
    /// <summary>
    /// Sends the local player's position and rotation to the other players every frame, and hands
    /// what they send to their avatars' transformLerp.
    /// </summary>
    public class NetworkDataHendler : MonoBehaviour, IOnEventCallback
    {
        void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        void Update()
        {
            // Nothing is sent until InitServer has a player.
            if (InitServer.player == null)
                return;

            Transform playerTransform = InitServer.player.transform;
            // OnEvent reads these three values by index, so the order must match on both sides.
            object[] content = new object[] { InitServer.player.GetComponent<PhotonView>().ViewID, playerTransform.position, playerTransform.eulerAngles };
            RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
            PhotonNetwork.RaiseEvent((byte)DataSendTypes.PLAYER_POS_AND_EULER, content, raiseEventOptions, SendOptions.SendUnreliable);
        }

        public void OnEvent(EventData photonEvent)
        {
            if (photonEvent.Code != (byte)DataSendTypes.PLAYER_POS_AND_EULER)
                return;

            object[] content = (object[])photonEvent.CustomData;
            PhotonView view = PhotonView.Find((int)content[0]);
            // Events for a view not in this scene are dropped.
            if (view == null)
                return;

            view.GetComponent<PlayerControllOnline>().transformLerp.SetState((Vector3)content[1], (Vector3)content[2]);
        }
    }
}
