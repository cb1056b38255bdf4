/*
 * Immediate-mode GUI helpers called from OnGUI: a drag-to-scroll view, a mouse button that cancels
 * its press when the pointer drags vertically, a touch button that reports per-finger states, and
 * a component that builds a GUISkin from Resources and installs it. The buttons copy their three
 * looks from GUI.skin's button style on first use, so MySkin.Apply must set the skin before then
 * for its textures to appear. VelvavelGUI keeps all its state in statics shared by every caller,
 * and VelvavelGUI2 keeps the same state per instance. Buttons are told apart by Rect equality, so
 * two drawn with the same Rect share one press.
 */
using UnityEngine;

namespace MyGUI
{
    public class CheckPlatform
    {
        /// <summary>
        /// Returns a constant true, so every caller's Android branch runs, including the scroll
        /// direction chosen in BeginScrolView.
        /// </summary>
        public static bool IsAndroid
        {
            get
            {
                return true;
            } 
        }

    }
    public class VelvavelGUI : MonoBehaviour
    {
        /// <summary>
        /// All state is static, so every caller shares one scroll position and one pressed button.
        /// VelvavelGUI2 is the per-instance copy.
        /// </summary>
        static Vector2 delta;
        /// <summary>
        /// Height of the scrollable content: callers set scrollArea.y before BeginScrolView, which
        /// uses it as the content Rect's height; the x component is not read.
        /// </summary>
        public static Vector2 scrollArea;
        /// <summary>
        /// Scroll offset carried across OnGUI passes: drag deltas are applied to it, and
        /// GUI.BeginScrollView hands back the value to keep.
        /// </summary>
        static Vector2 scrollViewVector = Vector2.zero;
        static bool wasInited = false;

        private static GUIStyle style_oneImage_buttonNormal;
        private static GUIStyle style_oneImage_buttonHover;
        private static GUIStyle style_oneImage_buttonActive;

        /// <summary>
        /// Press tracking for ButtonScrollAdapted: buttonPressd is set by a MouseDown on any
        /// button, dragBegin by a vertical drag past the threshold, and the next MouseUp clears
        /// both.
        /// </summary>
        private static bool dragBegin = false;
        private static bool buttonPressd = false;
        private static GUIStyle curentStyle;
        /// <summary>
        /// Rect of the button that received the MouseDown; an empty Rect means no button owns the
        /// press, as after a drag has cancelled it.
        /// </summary>
        static Rect mouseDownPosition = new Rect();

        /// <summary>
        /// Per finger (ids 0 to 3), the time of its last DOWN, HOLDING or slide-out. DOWN and
        /// HOLDING are then reported at most once per frame, even when OnGUI runs more than once in
        /// that frame.
        /// </summary>
        static float[] lastCallTime = new float[4];


        static bool buttonPressdSS = false;
        static GUIStyle curentStyleSS;
        /// <summary>
        /// Per finger: the Rect its touch began on, and whether that touch is still held on it.
        /// </summary>
        static Rect[] mouseDownPositionSS = new Rect[4];
        static bool[] touchBegan = new bool[4];

        /// <summary>
        /// Results of ButtonShowStates; FALSE means this call has nothing to report for the button.
        /// </summary>
        public enum EnButtonState
        {
            DOWN,
            HOLDING,
            UP_OUT_OF_BUTTON,
            UP_ON_DOWN_RECT,
            FALSE
        }


        void Start()
        {

        }

        void Update()
        {

        }

        public static void BeginScrolView(Rect _viewRect)
        {
            // Taken before the drag test; on a MouseDrag it holds the pointer movement since the
            // previous event.
            delta = Event.current.delta;

            // Only drags over the view move it. The Android branch adds the vertical drag delta to
            // the offset and the other branch subtracts it, reversing the direction. A drag step
            // of delta.y = 12 raises scrollViewVector.y by 12.
            if (Event.current.type == EventType.MouseDrag
              && _viewRect.Contains(Event.current.mousePosition))
            {
                if (CheckPlatform.IsAndroid)
                {
                    scrollViewVector.y += delta.y;
                }
                else
                {
                    scrollViewVector.y -= delta.y;
                }

            }

            // Insets the visible area by 6 px on every side: 4 for the frame and 2 for the
            // scrollbar. For a view Rect of (10, 20, 300, 200), the scroll area is (16, 26, 288,
            // 188), and the content Rect is 273 wide (288 - 15) and scrollArea.y tall.
            int frameBorderOffset = 4;
            int scroolbarOffset = 2;
            int borderSummOfSLiders = frameBorderOffset + scroolbarOffset;
            
            GUI.Box(_viewRect,"");
            // Opens the scroll view without closing it: the caller draws content in content
            // coordinates and must finish with GUI.EndScrollView in the same OnGUI pass.
            scrollViewVector = GUI.BeginScrollView(new Rect(_viewRect.x+ borderSummOfSLiders, _viewRect.y+ borderSummOfSLiders, _viewRect.width- borderSummOfSLiders*2, _viewRect.height - borderSummOfSLiders*2), scrollViewVector, new Rect(0, 0, (_viewRect.width - borderSummOfSLiders*2)-15, scrollArea.y));
        }


        /// <summary>
        /// Runs its body once, copying button backgrounds and borders from whatever GUI.skin is in
        /// force at that moment; later skin changes do not reach these styles. Each look goes into
        /// the normal state of its own style, so GUI.Box shows it whatever the real mouse state is.
        /// </summary>
        static void InitAutoflag()
        {
            if (!wasInited)
            {
                style_oneImage_buttonNormal = new UnityEngine.GUIStyle();
                style_oneImage_buttonActive = new UnityEngine.GUIStyle();
                style_oneImage_buttonHover = new UnityEngine.GUIStyle();
                style_oneImage_buttonHover.normal.background = GUI.skin.GetStyle("button").hover.background;
                style_oneImage_buttonHover.border = GUI.skin.GetStyle("button").border;
                style_oneImage_buttonHover.alignment = TextAnchor.MiddleCenter;
                style_oneImage_buttonNormal.normal.background = GUI.skin.GetStyle("button").normal.background;
                style_oneImage_buttonNormal.border = GUI.skin.GetStyle("button").border;
                style_oneImage_buttonNormal.alignment = TextAnchor.MiddleCenter;
                style_oneImage_buttonActive.normal.background = GUI.skin.GetStyle("button").active.background;
                style_oneImage_buttonActive.border = GUI.skin.GetStyle("button").border;
                style_oneImage_buttonActive.alignment = TextAnchor.MiddleCenter;
                wasInited = true;
            }
        }

        /// <summary>
        /// Button for use inside a drag-scrolled list. It returns true on the MouseUp that ends a
        /// press begun on this Rect, unless a vertical drag cancelled the press first. The release
        /// need not happen over the button. It reads Event.current, so call it from OnGUI.
        /// </summary>
        public static bool ButtonScrollAdapted(Rect _buttonRect, string _text, TextAnchor _textAncor = TextAnchor.MiddleCenter, bool emptySkin = false)
        {
            InitAutoflag();
            if (curentStyle == null) { curentStyle = style_oneImage_buttonNormal; }
            bool toReturn = false;
            Event mycurrentGUIEvent = Event.current;
            // Idle: a pointer over the button gives the hover look, and a MouseDown there claims
            // the press for this Rect, so later calls in the same event take the pressed branch.
            if (buttonPressd == false)
            {
                if (_buttonRect.Contains(mycurrentGUIEvent.mousePosition))
                {
                    curentStyle = style_oneImage_buttonHover;
                    if (mycurrentGUIEvent.type == EventType.MouseDown)
                    {
                        buttonPressd = true;
                        mouseDownPosition = _buttonRect;
                    }
                }
            }
            else
            {

                // While pressed and not yet dragging, only the button that owns the press looks
                // active; all other buttons look normal.
                if (dragBegin == false)
                {
                    if (mouseDownPosition == _buttonRect)
                    {

                        curentStyle = style_oneImage_buttonActive;
                    }
                    else
                    {
                        curentStyle = style_oneImage_buttonNormal;
                    }
                }
                // A vertical drag step above 1.5 px turns the press into a scroll: a delta.y of 2
                // cancels it, 1 does not, and sideways drags never do. Clearing the Rect means the
                // coming MouseUp fires no button.
                if (mycurrentGUIEvent.type == EventType.MouseDrag && Mathf.Abs(mycurrentGUIEvent.delta.y) > 1.5f)
                {
                    curentStyle = style_oneImage_buttonNormal;
                    mouseDownPosition = new Rect();
                    dragBegin = true;
                }
            }

            // Every button call during a MouseUp clears the shared flags. Only the owner returns
            // true, and it clears the Rect so that later calls in the same event cannot match it.
            if (mycurrentGUIEvent.type == EventType.MouseUp)
            {
                if (mouseDownPosition == _buttonRect)
                {
                    mouseDownPosition = new Rect();
                    toReturn = true;
                }
                buttonPressd = false;
                dragBegin = false;
            }
            // Alignment is written into the shared style object itself, and each call sets it
            // again from its argument.
            curentStyle.alignment = _textAncor;


            // A fresh default GUIStyle draws the text with no background, and the alignment set
            // just above does not apply to it.
            if (emptySkin)
            {
                curentStyle = new GUIStyle();
            }
            GUI.Box(_buttonRect, _text, curentStyle);
            // Resets to the normal look so the next call starts from it.
            curentStyle = style_oneImage_buttonNormal;

            return toReturn;
        }
        /// <summary>
        /// Touch counterpart that reads Input.touches and ignores the mouse, reporting this
        /// button's state per finger. With several fingers, the last one in Input.touches to
        /// produce a state decides the return value.
        /// </summary>
        public static EnButtonState ButtonShowStates(Rect _buttonRect, string _text, TextAnchor _textAncor = TextAnchor.MiddleCenter, bool emptySkin = false)
        {
            InitAutoflag();
            if (curentStyleSS == null) { curentStyleSS = style_oneImage_buttonNormal; }
            EnButtonState toReturn = EnButtonState.FALSE;

            foreach (Touch touch in Input.touches)
            {
                // The per-finger arrays hold four entries, so fingers with an id above 3 are
                // skipped.
                if (touch.fingerId > 3)
                {
                    continue;
                }


                // Touch positions count y from the bottom of the screen and GUI positions count it
                // from the top: on a 1080 px tall screen, a touch at y = 1000 becomes y = 80.
                Vector2 currentInputPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
                if (touchBegan[touch.fingerId] == false)
                {
                    // DOWN needs a touch that begins inside the Rect; a finger that lands
                    // elsewhere and slides in never presses this button.
                    if (touch.phase == TouchPhase.Began)
                        if (_buttonRect.Contains(currentInputPos))
                            if (lastCallTime[touch.fingerId] != Time.time)
                            {
                                lastCallTime[touch.fingerId] = Time.time;
                                mouseDownPositionSS[touch.fingerId] = _buttonRect;
                                touchBegan[touch.fingerId] = true;
                                toReturn = EnButtonState.DOWN;
                            }
                }
                else
                {
                    if (mouseDownPositionSS[touch.fingerId] == _buttonRect)
                    {
                        if (_buttonRect.Contains(currentInputPos))
                        {

                            // Moved and Stationary both count as holding, so HOLDING is reported
                            // once per frame while the finger stays inside.
                            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                curentStyleSS = style_oneImage_buttonActive;
                                if (lastCallTime[touch.fingerId] != Time.time)
                                {
                                    toReturn = EnButtonState.HOLDING;
                                    lastCallTime[touch.fingerId] = Time.time;
                                }
                            }
                            // Ended and Canceled release the finger without the time check.
                            // Clearing touchBegan makes later calls in the same frame see the
                            // finger as idle, so the release is reported once.
                            if (touch.phase == TouchPhase.Ended)
                            {
                                touchBegan[touch.fingerId] = false;
                                toReturn = EnButtonState.UP_ON_DOWN_RECT;
                            }
                            if (touch.phase == TouchPhase.Canceled)
                            {
                                touchBegan[touch.fingerId] = false;
                                toReturn = EnButtonState.UP_OUT_OF_BUTTON;
                            }
                        }
                        else
                        {
                            // Leaving the Rect releases the finger at once as UP_OUT_OF_BUTTON,
                            // whatever its phase. The finger cannot press again until it lifts and
                            // touches down anew, since DOWN needs the Began phase.
                            lastCallTime[touch.fingerId] = Time.time;
                            Debug.Log("UP_OUT_OF_BUTTON" + Time.time);
                            curentStyleSS = style_oneImage_buttonNormal;
                            touchBegan[touch.fingerId] = false;
                            toReturn = EnButtonState.UP_OUT_OF_BUTTON;
                        }
                    }
                    else
                    {
                        // A canceled finger that pressed another button is released here too.
                        if (touch.phase == TouchPhase.Canceled)
                        {
                            toReturn = EnButtonState.UP_OUT_OF_BUTTON;
                            touchBegan[touch.fingerId] = false;
                        }
                    }
                }

            }
            curentStyleSS.alignment = _textAncor;
            if (emptySkin)
            {
                curentStyleSS = new GUIStyle();
            }

            GUI.Box(_buttonRect, _text, curentStyleSS);
            curentStyleSS = style_oneImage_buttonNormal;
            return toReturn;
        }

    }
    /// <summary>
    /// Singleton component that builds the game's GUISkin from a Resources asset on its first Apply
    /// and installs it as GUI.skin.
    /// </summary>
    public class MySkin : MonoBehaviour
    {
        public GUISkin SkinMy;
        private static MySkin instance;
        private bool wasInited = false;

        /// <summary>
        /// Null until this component's Start has run.
        /// </summary>
        public static MySkin Instance
        {
            get
            {
                return instance;
            }
        }
        Texture2D button_normal;
        RectOffset RECT_buttonBorder;
        RectOffset RECT_boxBorder;
        RectOffset RECT_verticalScrollbar;
        RectOffset RECT_verticalScrollbarThumb;
        RectOffset RECT_textAreaBorder;

        void Start()
        {
            instance = this;
          
        }

        /// <summary>
        /// Creates the border sizes before InitSkin, which assigns them to the skin's styles; the
        /// flag limits the loading to the first Apply.
        /// </summary>
        void InitAutoFlag()
        {
            if (!wasInited)
            {
                RECT_buttonBorder = new RectOffset(9, 9, 9, 9);
                RECT_boxBorder = new RectOffset(13, 13, 13, 13);
                RECT_verticalScrollbar = new RectOffset(0, 0, 10, 10);
                RECT_verticalScrollbarThumb = new RectOffset(2, 2, 2, 2);
                RECT_textAreaBorder = new RectOffset(4, 4, 4, 4);

                InitSkin();
                wasInited = true;
            }
        }
        /// <summary>
        /// Sets GUI.skin, which affects the GUI calls made after it. Call it before the first
        /// VelvavelGUI button call so those buttons copy these textures.
        /// </summary>
        public void Apply()
        {
            InitAutoFlag();
            GUI.skin = SkinMy;
        }
        void InitSkin()
        {
            // Loads the skin asset and changes its styles in place; all textures come from
            // CP_MyGUI/Textures through LoadTexture.
            SkinMy = (GUISkin)Resources.Load("CP_MyGUI/GUISkin_myGUI");

            // Borders are nine-slice margins: the outer 9 px of each edge of the button texture
            // keep their size when the button is stretched.
            SkinMy.button.border = RECT_buttonBorder;
            SkinMy.button.alignment = TextAnchor.MiddleCenter;


            // button_normal serves as a holder for each loaded texture in turn.
            button_normal = LoadTexture("button_normal");
            SkinMy.button.normal.background = button_normal;
            button_normal = LoadTexture("button_hover");
            SkinMy.button.hover.background = button_normal;
            button_normal = LoadTexture("button_active");
            SkinMy.button.active.background = button_normal;

            // box
            SkinMy.box.border = RECT_boxBorder;
            SkinMy.box.alignment = TextAnchor.UpperLeft;
            button_normal = LoadTexture("box");
            SkinMy.box.normal.background = button_normal;

            //ScrollViewVerticalScroller 
            SkinMy.verticalScrollbar.border = RECT_verticalScrollbar;
            // Only the top and bottom 10 px of the track are kept unstretched; the track is 10 px
            // wide and its thumb 9 px.
            SkinMy.verticalScrollbar.fixedWidth = 10f;
            button_normal = LoadTexture("vslider");
            SkinMy.verticalScrollbar.normal.background = button_normal;

            SkinMy.verticalScrollbarThumb.border = RECT_verticalScrollbarThumb;
            SkinMy.verticalScrollbarThumb.fixedWidth = 9f;
            // A fixed size of 0 leaves that dimension unfixed, so only the thumb's width is
            // pinned.
            SkinMy.verticalScrollbarThumb.fixedHeight = 0f;
            button_normal = LoadTexture("thumb");
            SkinMy.verticalScrollbarThumb.normal.background = button_normal;

            //ScrollViewHorizontaScroller
            SkinMy.horizontalScrollbarThumb.border = RECT_verticalScrollbarThumb;
            // The horizontal thumb reuses the vertical thumb's borders and texture, with the fixed
            // width and height swapped.
            SkinMy.horizontalScrollbarThumb.fixedHeight = 9f;
            SkinMy.horizontalScrollbarThumb.fixedWidth = 0f;

            button_normal = LoadTexture("thumb");
            SkinMy.horizontalScrollbarThumb.normal.background = button_normal;

            SkinMy.textArea.border = RECT_textAreaBorder;
            SkinMy.textArea.name = "textarea";
            button_normal = LoadTexture("text");
            SkinMy.textArea.normal.background = button_normal;
            SkinMy.textArea.hover.background = button_normal;
            SkinMy.textArea.focused.background = button_normal;
            SkinMy.textArea.normal.textColor = Color.white;
            SkinMy.textArea.hover.textColor = Color.white;
            SkinMy.textArea.focused.textColor = Color.white;
            // RectOffset order is left, right, top, bottom: the text sits 6 px in from the left, 4
            // px from the top, and 3 px from the right and bottom.
            SkinMy.textArea.padding = new RectOffset(6, 3, 4, 3);

            SkinMy.textField.border = RECT_textAreaBorder;
            SkinMy.textField.name = "textarea";
            button_normal = LoadTexture("text");
            SkinMy.textField.normal.background = button_normal;
            SkinMy.textField.hover.background = button_normal;
            SkinMy.textField.focused.background = button_normal;
            SkinMy.textField.normal.textColor = Color.white;
            SkinMy.textField.hover.textColor = Color.white;
            SkinMy.textField.focused.textColor = Color.white;
            SkinMy.textField.padding = new RectOffset(6, 3, 4, 3);

            SkinMy.settings.doubleClickSelectsWord =true;
            SkinMy.settings.tripleClickSelectsLine = true;

            SkinMy.settings.cursorColor = Color.white;
            // A flash speed of zero keeps the cursor from blinking.
            SkinMy.settings.cursorFlashSpeed = 0f;
            // Byte values divided by 255; an alpha of 178/255, about 0.70, leaves the selection
            // highlight partly transparent.
            SkinMy.settings.selectionColor = new Color(255.0f / 255.0f, 98.0f / 255.0f, 0.0f / 255.0f, 178.0f / 255.0f);


            // One size from this call is applied to labels, boxes, buttons, text fields and text
            // areas so that they match.
            int _fontsize =ElnoZa.Cinema.ScreenPercentage.PersentToPX(4);
         
            SkinMy.label.fontSize = _fontsize;
            SkinMy.box.fontSize = _fontsize;
            SkinMy.button.fontSize = _fontsize;
            SkinMy.textField.fontSize = _fontsize;
            SkinMy.textArea.fontSize = _fontsize;

        }
        /// <summary>
        /// Logs an error and returns null when the texture is missing, which leaves the style it
        /// was meant for with a null background.
        /// </summary>
        Texture2D LoadTexture(string _name)
        {
            Texture2D texture2D = (Texture2D)Resources.Load("CP_MyGUI/Textures/" + _name);
            if (texture2D == null) { Debug.LogError("GUISkin initialization - can't find texture " + _name); return null; }
            return texture2D;
        }
    }

    /// <summary>
    /// Instance copy of VelvavelGUI, so separate lists keep their own scroll and press state.
    /// </summary>
    public class VelvavelGUI2
    {
        Vector2 delta;
        /// <summary>
        /// Set scrollArea.y to this list's content height before BeginScrolView, as with
        /// VelvavelGUI.scrollArea.
        /// </summary>
        public Vector2 scrollArea;
        Vector2 scrollViewVector = Vector2.zero;

        private GUIStyle style_oneImage_buttonNormal;
        private GUIStyle style_oneImage_buttonHover;
        private GUIStyle style_oneImage_buttonActive;

        /// <summary>
        /// Each instance builds its own styles on its first button call, from the GUI.skin in force
        /// at that time.
        /// </summary>
        bool wasInited = false;

        private bool dragBegin = false;
        private bool buttonPressd = false;
        private GUIStyle curentStyle;
        Rect mouseDownPosition = new Rect();

        /// <summary>
        /// Per-finger state for ButtonShowStates is kept per instance, so a finger tracked by one
        /// instance is unknown to another.
        /// </summary>
        float[] lastCallTime = new float[4];


        bool buttonPressdSS = false;
        GUIStyle curentStyleSS;

        Rect[] mouseDownPositionSS = new Rect[4];
        bool[] touchBegan = new bool[4];

        /// <summary>
        /// A separate type from VelvavelGUI.EnButtonState with the same members, so values of the
        /// two cannot be compared directly.
        /// </summary>
        public enum EnButtonState
        {
            DOWN,
            HOLDING,
            UP_OUT_OF_BUTTON,
            UP_ON_DOWN_RECT,
            FALSE
        }


      

      

        /// <summary>
        /// Same drag and inset logic as VelvavelGUI.BeginScrolView, but using this instance's
        /// offset; the caller still closes it with GUI.EndScrollView.
        /// </summary>
        public void BeginScrolView(Rect _viewRect)
        {
            delta = Event.current.delta;

            if (Event.current.type == EventType.MouseDrag
              && _viewRect.Contains(Event.current.mousePosition))
            {
                if (CheckPlatform.IsAndroid)
                {
                    scrollViewVector.y += delta.y;
                }
                else
                {
                    scrollViewVector.y -= delta.y;
                }

            }

            int frameBorderOffset = 4;
            int scroolbarOffset = 2;
            int borderSummOfSLiders = frameBorderOffset + scroolbarOffset;

            GUI.Box(_viewRect, "");
            scrollViewVector = GUI.BeginScrollView(new Rect(_viewRect.x + borderSummOfSLiders, _viewRect.y + borderSummOfSLiders, _viewRect.width - borderSummOfSLiders * 2, _viewRect.height - borderSummOfSLiders * 2), scrollViewVector, new Rect(0, 0, (_viewRect.width - borderSummOfSLiders * 2) - 15, scrollArea.y));
        }


        void InitAutoflag()
        {
            if (!wasInited)
            {
                style_oneImage_buttonNormal = new UnityEngine.GUIStyle();
                style_oneImage_buttonActive = new UnityEngine.GUIStyle();
                style_oneImage_buttonHover = new UnityEngine.GUIStyle();
                style_oneImage_buttonHover.normal.background = GUI.skin.GetStyle("button").hover.background;
                style_oneImage_buttonHover.border = GUI.skin.GetStyle("button").border;
                style_oneImage_buttonHover.alignment = TextAnchor.MiddleCenter;
                style_oneImage_buttonNormal.normal.background = GUI.skin.GetStyle("button").normal.background;
                style_oneImage_buttonNormal.border = GUI.skin.GetStyle("button").border;
                style_oneImage_buttonNormal.alignment = TextAnchor.MiddleCenter;
                style_oneImage_buttonActive.normal.background = GUI.skin.GetStyle("button").active.background;
                style_oneImage_buttonActive.border = GUI.skin.GetStyle("button").border;
                style_oneImage_buttonActive.alignment = TextAnchor.MiddleCenter;
                wasInited = true;
            }
        }

        /// <summary>
        /// Same press, drag-cancel and release rules as VelvavelGUI.ButtonScrollAdapted, but the
        /// press state belongs to this instance and is not shared with buttons of another.
        /// </summary>
        public bool ButtonScrollAdapted(Rect _buttonRect, string _text, TextAnchor _textAncor = TextAnchor.MiddleCenter, bool emptySkin = false)
        {
            InitAutoflag();
            if (curentStyle == null) { curentStyle = style_oneImage_buttonNormal; }
            bool toReturn = false;
            Event mycurrentGUIEvent = Event.current;
            if (buttonPressd == false)
            {
                if (_buttonRect.Contains(mycurrentGUIEvent.mousePosition))
                {
                    curentStyle = style_oneImage_buttonHover;
                    if (mycurrentGUIEvent.type == EventType.MouseDown)
                    {
                        buttonPressd = true;
                        mouseDownPosition = _buttonRect;
                    }
                }
            }
            else
            {

                if (dragBegin == false)
                {
                    if (mouseDownPosition == _buttonRect)
                    {

                        curentStyle = style_oneImage_buttonActive;
                    }
                    else
                    {
                        curentStyle = style_oneImage_buttonNormal;
                    }
                }
                // A vertical drag step above 1.5 px cancels this instance's press.
                if (mycurrentGUIEvent.type == EventType.MouseDrag && Mathf.Abs(mycurrentGUIEvent.delta.y) > 1.5f)
                {
                    curentStyle = style_oneImage_buttonNormal;
                    mouseDownPosition = new Rect();
                    dragBegin = true;
                }
            }

            if (mycurrentGUIEvent.type == EventType.MouseUp)
            {
                if (mouseDownPosition == _buttonRect)
                {
                    mouseDownPosition = new Rect();
                    toReturn = true;
                }
                buttonPressd = false;
                dragBegin = false;
            }
            curentStyle.alignment = _textAncor;


            if (emptySkin)
            {
                curentStyle = new GUIStyle();
            }
            GUI.Box(_buttonRect, _text, curentStyle);
            curentStyle = style_oneImage_buttonNormal;

            return toReturn;
        }
        /// <summary>
        /// Same per-finger states as VelvavelGUI.ButtonShowStates, tracked in this instance's
        /// arrays.
        /// </summary>
        public EnButtonState ButtonShowStates(Rect _buttonRect, string _text, TextAnchor _textAncor = TextAnchor.MiddleCenter, bool emptySkin = false)
        {
            InitAutoflag();
            if (curentStyleSS == null) { curentStyleSS = style_oneImage_buttonNormal; }
            EnButtonState toReturn = EnButtonState.FALSE;

            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId > 3)
                {
                    continue;
                }


                // Flips y from touch space, which has a bottom origin, to GUI space, which has a
                // top origin.
                Vector2 currentInputPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
                if (touchBegan[touch.fingerId] == false)
                {
                    if (touch.phase == TouchPhase.Began)
                        if (_buttonRect.Contains(currentInputPos))
                            if (lastCallTime[touch.fingerId] != Time.time)
                            {
                                lastCallTime[touch.fingerId] = Time.time;
                                mouseDownPositionSS[touch.fingerId] = _buttonRect;
                                touchBegan[touch.fingerId] = true;
                                toReturn = EnButtonState.DOWN;
                            }
                }
                else
                {
                    if (mouseDownPositionSS[touch.fingerId] == _buttonRect)
                    {
                        if (_buttonRect.Contains(currentInputPos))
                        {

                            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                curentStyleSS = style_oneImage_buttonActive;
                                if (lastCallTime[touch.fingerId] != Time.time)
                                {
                                    toReturn = EnButtonState.HOLDING;
                                    lastCallTime[touch.fingerId] = Time.time;
                                }
                            }
                            if (touch.phase == TouchPhase.Ended)
                            {
                                touchBegan[touch.fingerId] = false;
                                toReturn = EnButtonState.UP_ON_DOWN_RECT;
                            }
                            if (touch.phase == TouchPhase.Canceled)
                            {
                                touchBegan[touch.fingerId] = false;
                                toReturn = EnButtonState.UP_OUT_OF_BUTTON;
                            }
                        }
                        else
                        {
                            lastCallTime[touch.fingerId] = Time.time;
                            Debug.Log("UP_OUT_OF_BUTTON" + Time.time);
                            curentStyleSS = style_oneImage_buttonNormal;
                            touchBegan[touch.fingerId] = false;
                            toReturn = EnButtonState.UP_OUT_OF_BUTTON;
                        }
                    }
                    else
                    {
                        // A canceled finger owned by another Rect of this instance is released
                        // here.
                        if (touch.phase == TouchPhase.Canceled)
                        {
                            toReturn = EnButtonState.UP_OUT_OF_BUTTON;
                            touchBegan[touch.fingerId] = false;
                        }
                    }
                }

            }
            curentStyleSS.alignment = _textAncor;
            if (emptySkin)
            {
                curentStyleSS = new GUIStyle();
            }

            GUI.Box(_buttonRect, _text, curentStyleSS);
            // Back to the normal look for the next call.
            curentStyleSS = style_oneImage_buttonNormal;
            return toReturn;
        }
    }
}
