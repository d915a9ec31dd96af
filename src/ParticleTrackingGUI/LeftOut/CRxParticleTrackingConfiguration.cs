/*
 * Wraps a block of unmanaged memory holding the RxFlow PIV GUI configuration struct and exposes
 * parts of it as property-grid properties. The copy constructor allocates the block and Set fills
 * it from another instance through CopyFrom, so each instance owns its own copy. GetConfig hands
 * out the raw pointer, so edits made through CameraType are seen by any code holding it.
 * InvertImage lives in a managed field, outside that struct.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ParticleTrackingGUI
{
    public class CRxParticleTrackingConfiguration
    {
        public enum ERxPivCameraType
        {
            NOTYPE = 0,
            R5 = 1,
            R11 = 2,
            R29 = 3
        }
        public enum ERxPivTimeMatchType
        {
            VISUAL = 0,
            DISTANCE = 1
        }
        public enum ERxPivParticleDensity
        {
            MEDIUM = 0,
            LOW = 1,
            HIGH = 2
        }


        unsafe public CRxParticleTrackingConfiguration(CRxParticleTrackingConfiguration xPTConfig)
        {
            // The block is sized to the struct and has to exist before Set runs, since Set copies
            // into it.
            m_pxPivGuiConfig = (RxFlow.Algo.SRxPIVconfigGUInterface*)Marshal.AllocHGlobal(sizeof(RxFlow.Algo.SRxPIVconfigGUInterface));
            Set(xPTConfig);
        }

        unsafe public void Set(CRxParticleTrackingConfiguration xPTConfig)
        {
            RxFlow.Algo.CRxPIVconfigGUinterface.CopyFrom(m_pxPivGuiConfig, xPTConfig.m_pxPivGuiConfig);
            m_bInvertImage = xPTConfig.m_bInvertImage;
        }


        unsafe public RxFlow.Algo.SRxPIVconfigGUInterface* GetConfig() { return m_pxPivGuiConfig; }

        #region Properties
        [Description("Type of camera that is used.")]
        [DefaultValueAttribute(CRxParticleTrackingConfiguration.ERxPivCameraType.NOTYPE)]
        [System.ComponentModel.Category("Camera Calibration")]
        [DisplayName("Camera Type")]
        unsafe public CRxParticleTrackingConfiguration.ERxPivCameraType CameraType
        {
            // The stored uint is cast straight to the enum, so a value other than 0 to 3 comes
            // back as an unnamed enum value.
            get { return (CRxParticleTrackingConfiguration.ERxPivCameraType) m_pxPivGuiConfig->uiCameraType; }
            set { m_pxPivGuiConfig->uiCameraType = (uint) value; }
        }

        [Description("Bool: Set to true if image is to be inverted, i.e. value = 255-value")]
        [System.ComponentModel.Category("Image Properties")]
        [DisplayName("Invert image brightness?")]
        [DefaultValueAttribute(false)]
        public bool InvertImage
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bInvertImage; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_bInvertImage = value; }
        }

        #endregion

        #region memberdata
        unsafe private RxFlow.Algo.SRxPIVconfigGUInterface* m_pxPivGuiConfig;
        private bool m_bInvertImage;
        #endregion
    }
}
