/*
 * Holds the image index range and brightness tolerance used to compute a background image, shown
 * in a property grid through the DisplayName, Category, Description and DefaultValue attributes.
 * The StartImage and StopImage setters keep start at least 1 and stop strictly above start, and
 * Tolerance is capped at 255. The constructors and Set write the backing fields directly, so
 * copied values skip that clamping.
 */
using System;
using System.ComponentModel;

namespace ParticleTrackingGUI
{
    public class CRxBgImageConfig
    {
        public CRxBgImageConfig(CRxBgImageConfig xBgImgConfig)
        {
            Set(xBgImgConfig);
        }

        /// <summary>
        /// Starts from the same values the DefaultValue attributes name, so a property grid treats
        /// them as the defaults.
        /// </summary>
        public CRxBgImageConfig()
        {
            uStartImage = 1;
            uStopImage = 2;
            uTolerance = 9;
        }


        /// <summary>
        /// Copies the three values from the other instance, keeping no reference to it.
        /// </summary>
        public void Set(CRxBgImageConfig xBgImgConfig)
        {
            uStartImage = xBgImgConfig.uStartImage;
            uStopImage = xBgImgConfig.uStopImage;
            uTolerance = xBgImgConfig.uTolerance;
        }

        [DisplayName("Start Image")]
        [System.ComponentModel.Category("Background image computation properties:")]
        [Description("Unsigned: First image index in sequence for BG image computation.")]
        [DefaultValueAttribute(1)]
        public System.UInt32 StartImage
        {
            get { return uStartImage; }
            set
            {
                if (value < 1)
                {
                    uStartImage = 1;
                }
                else
                {
                    uStartImage = value;
                }
                // Raising start to or past stop drags stop along instead of rejecting the value:
                // with stop 2, setting start to 5 leaves stop at 6.
                if (uStopImage <= uStartImage)
                {
                    uStopImage = uStartImage + 1;
                }
            }
        }


        [DisplayName("Stop Image")]
        [DefaultValueAttribute(2)]
        [System.ComponentModel.Category("Background image computation properties:")]
        [Description("Unsigned: Last image index in sequence for BG image computation.")]
        public System.UInt32 StopImage
        {
            get { return uStopImage; }
            set
            {
                if (value < 2)
                {
                    uStopImage = 2;
                }
                else
                {
                    uStopImage = value;
                }
                // Stop may never be at or below start, and start is not lowered to make room: with
                // start 4, setting stop to 3 gives stop 5.
                if (uStartImage >= uStopImage)
                {
                    uStopImage = uStartImage + 1;
                }
            }
        }


        [DefaultValueAttribute(9)]
        [System.ComponentModel.Category("Background image computation properties:")]
        [Description("Unsigned: Tolerance for background brightness (integral brightness value).")]
        [DisplayName("Tolerance")]
        public System.UInt32 Tolerance
        {
            get { return uTolerance; }
            set
            {
                if (value > 255)
                {
                    uTolerance = 255;
                }
                else
                {
                    uTolerance = value;
                }
            }
        }

        protected System.UInt32 uStartImage;
        protected System.UInt32 uStopImage;
        protected System.UInt32 uTolerance;
    }
}
