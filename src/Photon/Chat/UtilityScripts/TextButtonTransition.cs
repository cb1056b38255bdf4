using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Photon.Chat.UtilityScripts
{
    /// <summary>
    /// Simple component to change a text's color, for a better highlight. For example: if your background is a dark blue, make the Text white and add this mono to it. Configure "The one" color to be pink and then when ever you wish to have the text turn pink just call the modification methods which are in plain sight.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class TextButtonTransition : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Text _text;

        public Color NormalColor = Color.white;
        public Color HoverColor = Color.black;
        public Selectable Selectable;

        public void Awake()
        {
            this._text = GetComponent<Text>();
        }

        /// <summary>
        /// Resetting on both enable and disable keeps a text hidden while hovered from coming back
        /// in HoverColor.
        /// </summary>
        public void OnEnable()
        {
            this._text.color = this.NormalColor;
        }

        public void OnDisable()
        {
            this._text.color = this.NormalColor;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // With no Selectable assigned, it always highlights. With one assigned, it highlights
            // only while that Selectable is interactable.
            if (this.Selectable == null || this.Selectable.IsInteractable())
            {
                this._text.color = this.HoverColor;
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // If the Selectable turned non-interactable during hover, the text keeps HoverColor
            // until it is next re-enabled.
            if (this.Selectable == null || this.Selectable.IsInteractable())
            {
                this._text.color = this.NormalColor;
            }
        }
    }
}
