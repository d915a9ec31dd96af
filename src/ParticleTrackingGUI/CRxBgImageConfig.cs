/*
 * Holds the first and last image index and the brightness tolerance for background-image
 * computation, and exposes them to a property grid through clamping setters. StartImage and
 * StopImage keep the stop index above the start index by raising the stop index, and Tolerance is
 * capped at 255. The copy constructor and Set copy the raw fields, so copied values bypass those
 * clamps.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace ParticleTrackingGUI
{
    // Config file to handle interface to background image configuration
    public class CRxBgImageConfig
    {
        protected uint uStartImage;
        protected uint uStopImage;
        protected uint uTolerance;
        
        public CRxBgImageConfig(CRxBgImageConfig xBgImgConfig)
        {
            uStartImage = xBgImgConfig.uStartImage;
            uStopImage = xBgImgConfig.uStopImage;
            uTolerance = xBgImgConfig.uTolerance;
        }

        public CRxBgImageConfig()
        {
            // These match the DefaultValue attributes, so a fresh table shows no value as changed
            // in the grid.
            uStartImage = 1;
            uStopImage = 2;
            uTolerance = 9;
        }

        public void Set(CRxBgImageConfig xBgImgConfig)
        {
            uStartImage = xBgImgConfig.uStartImage;
            uStopImage = xBgImgConfig.uStopImage;
            uTolerance = xBgImgConfig.uTolerance;
        }

        [DisplayName("Start Image")]
        [Category("Background image computation properties:")]
        [Description("Unsigned: First image index in sequence for BG image computation.")]
        [DefaultValue(1)]
        public uint StartImage 
        {
            get { return this.uStartImage; }
            set
            {
                if (value < 1) this.uStartImage = 1;
                else this.uStartImage = value;

                // Raising start pushes stop along: setting start to 5 while stop is 3 makes stop
                // 6.
                if (this.uStopImage <= uStartImage) { this.uStopImage = uStartImage + 1; }
            }
        }

        [DisplayName("Stop Image")]
        [DefaultValue(2)]
        [Category("Background image computation properties:")]
        [Description("Unsigned: Last image index in sequence for BG image computation.")]
        public uint StopImage
        {
            get { return uStopImage; }
            set
            {
                if (value < 2) this.uStopImage = 2;
                else this.uStopImage = value;

                // A stop at or below start is raised, not rejected: with start 4, entering 3 gives
                // stop 5.
                if (uStartImage >= this.uStopImage) { this.uStopImage = uStartImage + 1; }
            }
        }

        [DefaultValue(9)]
        [Category("Background image computation properties:")]
        [Description("Unsigned: Tolerance for background brightness (integral brightness value).")]
        [DisplayName("Tolerance")]
        public uint Tolerance
        {
            get { return uTolerance; }
            set
            {
                // uint holds no negatives, so only the upper bound needs a check: 300 becomes 255.
                if (value > 255) uTolerance = 255;
                else uTolerance = value;
            }
        }
    }
}
