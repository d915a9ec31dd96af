using System;
using Jalrono.Net;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace ParticleTrackingGUI
{
    /// <summary>
    /// Owns the particle, velocity and per-track buffers and the flow grid; callers get the same
    /// objects back, so anything fetched through the getters must not be used after Dispose.
    /// </summary>
    public class CRxParticleTrackingVisualizationManager : IDisposable
    {
        protected bool m_bIsGridValid;
        protected double m_dGridColorVelBound;
        protected double m_dMaxVelocity;
        protected double m_dMaxDisplacement;
        protected Vector3D m_vecPosMax;
        protected Vector3D m_vecPosMin;
        protected Jalrono.Net.ColorPoint3D[][] m_paParticles3Dnet;
        protected Jalrono.Net.LineStrip3D[][] m_paVelocities3Dnet;
        protected std.fc m_pvecParticles3D;
        protected std.fd m_pvecVelocities3D;
        protected std.bs m_pvecTrackIDs;
        protected std.ch m_pvecTracksMaxReprojectionError;
        protected std.ch m_pvecTracksMinMaxBaselineAngle;
        protected std.ch m_pvecTracksMaxDeplacement;
        protected std.bs m_pvecTracksMinMatches3D;
        protected std.ff m_pvecTracksIndices;
        protected int m_iLastImageIndex_VisualizationResult3D;
        protected std.bs m_pvecValidParticles3DIndices_ActiveFrame;
        protected std.bs m_pvecValidTracks;
        protected RxFlow.Tools.fb m_pxFlowGrid;
        protected SRxPTVisualizationConfig m_pxLastVisualizationConfig;
        protected CRxParticleTrackingGridConfiguration m_pxLastGridConfig;

        /// <summary>
        /// Particle and velocity vectors are sized to the estimation count, per-track vectors to
        /// twenty times that; the valid-index vectors start empty.
        /// </summary>
        public CRxParticleTrackingVisualizationManager(uint nMaxNumEstimations, SRxPTVisualizationConfig xConfig)
        {
            m_bIsGridValid = false;
            m_dGridColorVelBound = CRxParticleTrackingConsts.GridColorVelBound;
            m_dMaxVelocity = 0.0;
            SRxPTVisualizationConfig xVisualizationConfig;
            std.bs vecValidParticles3DIndices_ActiveFrame;
            std.bs vecTrackIDs;
            std.ff tracksIndices;
            std.ch vecTracksMaxDeplacement;
            std.ch vecTracksMaxReprojectionError;
            std.ch vecTracksMinMaxBaselineAngle;
            std.bs vecTracksMinMatches3D;
            std.bs vecValidTracks;
            std.fc vecParticles3D;
            std.fd vecVelocities3D;
            m_vecPosMax = new Vector3D(0.0, 0.0, 0.0);
            m_vecPosMin = new Vector3D(0.0, 0.0, 0.0);
            // One jagged row per estimation; the inner arrays stay null until a caller fills them.
            m_paParticles3Dnet = new Jalrono.Net.ColorPoint3D[(int)(nMaxNumEstimations)][];
            m_paVelocities3Dnet = new Jalrono.Net.LineStrip3D[(int)(nMaxNumEstimations)][];
            vecParticles3D = new std.fc();
            vecVelocities3D = new std.fd();
            vecTrackIDs = new std.bs();
            // Track-level arrays get twenty slots per estimation; for example 50 estimations gives
            // 1000 track slots. The product is unsigned, so a very large count wraps before the
            // int cast.
            uint nMaxNumTracks = nMaxNumEstimations * 20;
            vecParticles3D.resize((int)nMaxNumEstimations);
            vecVelocities3D.resize((int)nMaxNumEstimations);
            vecTrackIDs.resize((int)(nMaxNumTracks));
            vecTracksMaxDeplacement = new std.ch();
            vecTracksMaxDeplacement.resize((int)nMaxNumTracks);
            vecTracksMaxReprojectionError = new std.ch();
            vecTracksMaxReprojectionError.resize((int)(nMaxNumTracks));
            vecTracksMinMaxBaselineAngle = new std.ch();
            vecTracksMinMaxBaselineAngle.resize((int)(nMaxNumTracks));
            vecTracksMinMatches3D = new std.bs();
            vecTracksMinMatches3D.resize((int)(nMaxNumTracks));
            tracksIndices = new std.ff();
            tracksIndices.resize((int)(nMaxNumTracks));
            m_pvecParticles3D = vecParticles3D;
            m_pvecVelocities3D = vecVelocities3D;
            m_pvecTrackIDs = vecTrackIDs;
            m_pvecTracksIndices = tracksIndices;
            m_pvecTracksMaxDeplacement = vecTracksMaxDeplacement;
            m_pvecTracksMaxReprojectionError = vecTracksMaxReprojectionError;
            m_pvecTracksMinMaxBaselineAngle = vecTracksMinMaxBaselineAngle;
            m_pvecTracksMinMatches3D = vecTracksMinMatches3D;
            // -1 marks that no frame has been visualised yet.
            m_iLastImageIndex_VisualizationResult3D = -1;
            vecValidParticles3DIndices_ActiveFrame = new std.bs();
            vecValidTracks = new std.bs();
            xVisualizationConfig = new SRxPTVisualizationConfig();
            m_pvecValidParticles3DIndices_ActiveFrame = vecValidParticles3DIndices_ActiveFrame;
            m_pvecValidTracks = vecValidTracks;
            m_pxFlowGrid = null;
            m_pxLastVisualizationConfig = xVisualizationConfig;
            m_pxLastGridConfig = new CRxParticleTrackingGridConfiguration();
        }

        /// <summary>
        /// Leaves every buffer null, so a derived class must create them before Resize or
        /// GetNumberOfValidParticles3D is called, or those calls throw.
        /// </summary>
        protected CRxParticleTrackingVisualizationManager()
        {
m_bIsGridValid = false;
m_paParticles3Dnet = null;
m_paVelocities3Dnet = null;
m_pvecParticles3D = null;
m_pvecVelocities3D = null;
m_pvecTrackIDs = null;
m_pvecTracksIndices = null;
m_pvecValidTracks = null;
m_pvecTracksMaxDeplacement = null;
m_pvecTracksMaxReprojectionError = null;
m_pvecTracksMinMaxBaselineAngle = null;
m_pvecTracksMinMatches3D = null;
m_pvecValidParticles3DIndices_ActiveFrame = null;
m_iLastImageIndex_VisualizationResult3D = -1;
SRxPTVisualizationConfig pxConfig;
m_vecPosMax = new Vector3D(0.0,0.0,0.0);
m_vecPosMin = new Vector3D(0.0,0.0,0.0);
m_pxFlowGrid = null;
pxConfig = new SRxPTVisualizationConfig();
m_pxLastVisualizationConfig = pxConfig;
        }

        /// <summary>
        /// Each buffer is checked for null because the protected constructor leaves them unset. The
        /// flow grid is not released here; ClearGrid handles it.
        /// </summary>
        private void DestructHelper()
        {
            std.bs vecValidParticles3DIndices_ActiveFrame;
            std.ff tracksIndices;
            std.bs vecTracksMinMatches3D;
            std.ch vecTracksMinMaxBaselineAngle;
            std.ch vecTracksMaxReprojectionError;
            std.ch vecTracksMaxDeplacement;
            std.bs vecTrackIDs;
            std.fd vecVelocities3D;
            std.fc vecParticles3D;

            vecValidParticles3DIndices_ActiveFrame = m_pvecValidParticles3DIndices_ActiveFrame;
            if (vecValidParticles3DIndices_ActiveFrame != null)
            {
                vecValidParticles3DIndices_ActiveFrame.Dispose();
            }

            tracksIndices = m_pvecTracksIndices;
            if (tracksIndices != null)
            {
                tracksIndices.Dispose();
            }

            vecTracksMinMatches3D = m_pvecTracksMinMatches3D;
            if (vecTracksMinMatches3D != null)
            {
                vecTracksMinMatches3D.Dispose();
            }

            vecTracksMinMaxBaselineAngle = m_pvecTracksMinMaxBaselineAngle;
            if (vecTracksMinMaxBaselineAngle != null)
            {
                vecTracksMinMaxBaselineAngle.Dispose();
            }

            vecTracksMaxReprojectionError = m_pvecTracksMaxReprojectionError;
            if (vecTracksMaxReprojectionError != null)
            {
                vecTracksMaxReprojectionError.Dispose();
            }

            vecTracksMaxDeplacement = m_pvecTracksMaxDeplacement;
            if (vecTracksMaxDeplacement != null)
            {
                vecTracksMaxDeplacement.Dispose();
            }

            vecTrackIDs = m_pvecTrackIDs;
            if (vecTrackIDs != null)
            {
                vecTrackIDs.Dispose();
            }

            vecVelocities3D = m_pvecVelocities3D;
            if (vecVelocities3D != null)
            {
                vecVelocities3D.Dispose();
            }

            vecParticles3D = m_pvecParticles3D;
            if (vecParticles3D != null)
            {
                vecParticles3D.Dispose();
            }

            std.bs vecValidTracks;
            vecValidTracks = m_pvecValidTracks;
            if (vecValidTracks != null)
            {
                vecValidTracks.Dispose();
            }
        }

#region void Resize(uint nNumEstimations)
        /// <summary>
        /// Only the particle and velocity vectors follow the new count; the track vectors keep
        /// their original size and the jagged arrays keep theirs.
        /// </summary>
        public void Resize(uint nNumEstimations)
        {
            m_pvecParticles3D.resize((int)nNumEstimations);
            m_pvecVelocities3D.resize((int)nNumEstimations);
        }
#endregion

#region bool IsGridValid() const
        public bool IsGridValid()
        {
            return m_bIsGridValid;
        }
#endregion

#region uint GetNumberOfValidParticles3D()
        public uint GetNumberOfValidParticles3D()
        {
            // Counts only the valid indices of the active frame, not the full particle vector.
            return m_pvecValidParticles3DIndices_ActiveFrame.GetSize();
        }
#endregion

#region RxFlow::Tools::CRxFlowGrid3D<>* GetGrid()
        public RxFlow.Tools.fb GetGrid()
        {
            return m_pxFlowGrid;
        }
#endregion

#region void ClearGrid()
        public void ClearGrid()
        {
            RxFlow.Tools.fb xFlowGrid;

            xFlowGrid = m_pxFlowGrid;
            if (xFlowGrid != null)
            {
                xFlowGrid.Dispose();
            }


            // Cleared after disposal so a later GetGrid returns null rather than a disposed grid;
            // calling ClearGrid twice is harmless.
            m_pxFlowGrid = null;
        }
#endregion

#region  Vector3D GetMaxPos() const
        public Vector3D GetMaxPos()
        {
            return m_vecPosMax;
        }
#endregion

#region  Vector3D GetMinPos() const
        public Vector3D GetMinPos()
        {
            return m_vecPosMin;
        }
#endregion

#region double GetMaxVelocity() const
        public double GetMaxVelocity()
        {
            return m_dMaxVelocity;
        }
#endregion

#region double GetMaxDisplacement() const
        public double GetMaxDisplacement()
        {
            return m_dMaxDisplacement;
        }
#endregion


#region std::vector_CRxParticleTrackingParticle3D* GetParticles3DVector()
        public std.fc GetParticles3DVector()
        {
            return (m_pvecParticles3D);
        }
#endregion

#region std::vector_CRxParticleTrackingVelocity3D* GetVelocities3DVector()
        public std.fd GetVelocities3DVector()
        {
            return (m_pvecVelocities3D);
        }
#endregion

#region Dispose
        /// <summary>
        /// Native-backed vectors are released only on an explicit Dispose; with no finalizer, a
        /// manager that is never disposed keeps them until collected by other means.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestructHelper();
                ClearGrid();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion

    }
}
