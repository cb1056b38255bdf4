// Stand-in for the Photon PUN client (Photon.Pun, Photon.Realtime, ExitGames.Client.Photon) and its
// cloud server, written for this project from the scripts' calls; not Exit Games' code. It has one
// local player: no other room exists and no other client receives what is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code;
        public object CustomData;
    }

    public struct SendOptions
    {
        public bool Reliability;
        public static readonly SendOptions SendUnreliable = new SendOptions { Reliability = false };
    }
}

namespace Photon.Realtime
{
    public class RoomOptions
    {
        public int MaxPlayers;
    }

    public class TypedLobby
    {
    }

    public enum ReceiverGroup
    {
        Others
    }

    public class RaiseEventOptions
    {
        public ReceiverGroup Receivers;
    }

    public interface IOnEventCallback
    {
        void OnEvent(EventData photonEvent);
    }
}

namespace Photon.Pun
{
    public enum RpcTarget
    {
        All,
        AllBuffered,
        OthersBuffered
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    /// <summary>Builds the networked objects that PhotonNetwork.Instantiate asks for by name.</summary>
    public interface IPunPrefabPool
    {
        GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
        void Destroy(GameObject gameObject);
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }

    /// <summary>A callback target while enabled.</summary>
    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        public virtual void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnJoinRandomFailed(short returnCode, string message)
        {
        }
    }

    /// <summary>
    /// One networked object. Every client holds a copy with the same ViewID; IsMine is settable here
    /// so that a copy held by another player's client can be made in the same process.
    /// </summary>
    public class PhotonView : MonoBehaviour
    {
        private static List<PhotonView> views = new List<PhotonView>();

        public int ViewID;
        public bool IsMine = true;

        private void Awake()
        {
            views.Add(this);
        }

        private static List<PhotonView> Views
        {
            get
            {
                views.RemoveAll(view => view == null);
                return views;
            }
        }

        public static PhotonView Find(int viewID)
        {
            return Views.FirstOrDefault(view => view.ViewID == viewID);
        }

        /// <summary>
        /// Calls the [PunRPC] method on the components of the copies of this view: All and AllBuffered
        /// reach every copy, OthersBuffered the copies that are not IsMine.
        /// </summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (PhotonView view in Views.ToArray())
            {
                if (view.ViewID != ViewID || (target == RpcTarget.OthersBuffered && view.IsMine))
                    continue;

                foreach (MonoBehaviour behaviour in view.GetComponents<MonoBehaviour>())
                {
                    MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method != null && method.IsDefined(typeof(PunRPC), true))
                        method.Invoke(behaviour, parameters);
                }
            }
        }
    }

    public static class PhotonNetwork
    {
        private const short NO_RANDOM_MATCH_FOUND = 32760;

        private static List<object> callbackTargets = new List<object>();
        private static List<KeyValuePair<float, Action<MonoBehaviourPunCallbacks>>> pendingCallbacks = new List<KeyValuePair<float, Action<MonoBehaviourPunCallbacks>>>();
        private static PhotonHandler handler;
        private static int lastViewID = 1000;

        public static IPunPrefabPool PrefabPool;
        public static string GameVersion;
        public static bool IsConnected { get; private set; }
        public static bool InRoom { get; private set; }

        public static bool ConnectUsingSettings()
        {
            IsConnected = true;
            QueueCallback(target => target.OnConnectedToMaster());
            return true;
        }

        public static bool JoinRandomRoom()
        {
            QueueCallback(target => target.OnJoinRandomFailed(NO_RANDOM_MATCH_FOUND, "No match found"));
            return IsConnected;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
        {
            InRoom = true;
            QueueCallback(target => target.OnJoinedRoom());
            return IsConnected;
        }

        public static void Disconnect()
        {
            IsConnected = false;
            InRoom = false;
            pendingCallbacks.Clear();
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            GameObject gameObject = PrefabPool.Instantiate(prefabName, position, rotation);
            PhotonView view = gameObject.GetComponent<PhotonView>();
            view.ViewID = ++lastViewID;
            view.IsMine = true;
            return gameObject;
        }

        /// <summary>Events go to the other players, and the stand-in's room has none.</summary>
        public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            return InRoom;
        }

        public static void AddCallbackTarget(object target)
        {
            if (!callbackTargets.Contains(target))
                callbackTargets.Add(target);
        }

        public static void RemoveCallbackTarget(object target)
        {
            callbackTargets.Remove(target);
        }

        /// <summary>Callbacks reach their targets from the handler's Update on a later frame, as PUN's do.</summary>
        private static void QueueCallback(Action<MonoBehaviourPunCallbacks> callback)
        {
            if (handler == null)
            {
                handler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
                UnityEngine.Object.DontDestroyOnLoad(handler.gameObject);
            }
            pendingCallbacks.Add(new KeyValuePair<float, Action<MonoBehaviourPunCallbacks>>(Time.time, callback));
        }

        internal static void DispatchCallbacks()
        {
            foreach (var pending in pendingCallbacks.Where(pending => pending.Key < Time.time).ToArray())
            {
                pendingCallbacks.Remove(pending);
                foreach (MonoBehaviourPunCallbacks target in callbackTargets.OfType<MonoBehaviourPunCallbacks>().ToArray())
                {
                    if (target != null)
                        pending.Value(target);
                }
            }
        }
    }

    internal class PhotonHandler : MonoBehaviour
    {
        private void Update()
        {
            PhotonNetwork.DispatchCallbacks();
        }
    }
}
