/*
 * Converts percentages of the screen's shorter side into pixel sizes for immediate-mode GUI, and
 * applies one default font size to the common GUI skin styles. The static constructor runs the
 * three Init steps in this order because the proportion depends on the screen size and the default
 * font size depends on the proportion. All values are computed once, on first use of the class.
 */
using UnityEngine;

namespace ElnoZa.Cinema
{
    public static class ScreenPercentage
    {
        static int screenSizePX; //меньшая из сторон

        static float persentToPixelProportion; // пропорция перевода % в пиксели

        static ScreenPercentage()
        {
            InitScreenSize();
            InitPersentToPixelProportion();
            InitDefaultFontSize();
        }

        static void InitScreenSize()
        {
            screenSizePX = Screen.height;
            if (Screen.width < screenSizePX)
            {
                screenSizePX = Screen.width;
            }
        }

        static void InitPersentToPixelProportion()
        {
            // Example: on a 1920x1080 screen the shorter side is 1080, so 1% is 10.8 px.
            persentToPixelProportion = screenSizePX / 100f;
        }

        public static int PersentToPX(float _persents)
        {
            // Truncates toward zero: 6% of 1080 is 64.8, returned as 64.
            return (int)(_persents * persentToPixelProportion);
        }

        public static float PersentToPX_f(float _persents)
        {
            return (_persents * persentToPixelProportion);
        }

        static int defaultFontSizePX;
        static void InitDefaultFontSize()
        {
            defaultFontSizePX = PersentToPX(6f);
        }

        public static int DefaultFontSizePX { get => defaultFontSizePX;}

        public static void AdaptFontSize()
        {
            SetFontSizePX(defaultFontSizePX);
        }

        public static void SetFontSizePX(int _sizePX)
        {
            // Sets the same size on five shared skin styles, so the change affects every later GUI
            // call that uses them.
            GUI.skin.label.fontSize = _sizePX;
            GUI.skin.box.fontSize = _sizePX;
            GUI.skin.button.fontSize = _sizePX;
            GUI.skin.textField.fontSize = _sizePX;
            GUI.skin.textArea.fontSize = _sizePX;
        }
    }
}
