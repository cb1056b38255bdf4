using Photon.Pun;

namespace PhotonForAndroid
{
    /// <summary>
    /// Plays an animation on every player's copy of this player. Instance is the local player's one.
    /// </summary>
    public class PlayerAnimationControllerRPC : MonoBehaviourPun
    {
        static PlayerAnimationControllerRPC instance;
        public static PlayerAnimationControllerRPC Instance { get { return instance; } }

        void Start()
        {
            if (photonView.IsMine)
            {
                instance = this;
            }
        }

        public void PlayAnimationByIndex(int index)
        {
            photonView.RPC("PlayAnimationByIndex_RPC", RpcTarget.All, index);
        }

        [PunRPC]
        void PlayAnimationByIndex_RPC(int index)
        {
            foreach (AnimatorMy animatorMy in GetComponentsInChildren<AnimatorMy>())
            {
                animatorMy.PlayAnimationByIndex(index);
            }
        }
    }
}
