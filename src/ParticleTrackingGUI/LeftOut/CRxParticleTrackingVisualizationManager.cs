using System;
using Jalrono.Net;
using RxFlow.Tools;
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
        protected Particle3DVector m_pvecParticles3D;
        protected Velocity3DVector m_pvecVelocities3D;
        protected IntVector m_pvecTrackIDs;
        protected FloatVector m_pvecTracksMaxReprojectionError;
        protected FloatVector m_pvecTracksMinMaxBaselineAngle;
        protected FloatVector m_pvecTracksMaxDeplacement;
        protected IntVector m_pvecTracksMinMatches3D;
        protected IndexVector m_pvecTracksIndices;
        protected int m_iLastImageIndex_VisualizationResult3D;
        protected IntVector m_pvecValidParticles3DIndices_ActiveFrame;
        protected IntVector m_pvecValidTracks;
        protected RxFlow.Tools.FlowGrid m_pxFlowGrid;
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
            IntVector vecValidParticles3DIndices_ActiveFrame;
            IntVector vecTrackIDs;
            IndexVector tracksIndices;
            FloatVector vecTracksMaxDeplacement;
            FloatVector vecTracksMaxReprojectionError;
            FloatVector vecTracksMinMaxBaselineAngle;
            IntVector vecTracksMinMatches3D;
            IntVector vecValidTracks;
            Particle3DVector vecParticles3D;
            Velocity3DVector vecVelocities3D;
            m_vecPosMax = new Vector3D(0.0, 0.0, 0.0);
            m_vecPosMin = new Vector3D(0.0, 0.0, 0.0);
            // One jagged row per estimation; the inner arrays stay null until a caller fills them.
            m_paParticles3Dnet = new Jalrono.Net.ColorPoint3D[(int)(nMaxNumEstimations)][];
            m_paVelocities3Dnet = new Jalrono.Net.LineStrip3D[(int)(nMaxNumEstimations)][];
            vecParticles3D = new Particle3DVector();
            vecVelocities3D = new Velocity3DVector();
            vecTrackIDs = new IntVector();
            // Track-level arrays get twenty slots per estimation; for example 50 estimations gives
            // 1000 track slots. The product is unsigned, so a very large count wraps before the
            // int cast.
            uint nMaxNumTracks = nMaxNumEstimations * 20;
            vecParticles3D.resize((int)nMaxNumEstimations);
            vecVelocities3D.resize((int)nMaxNumEstimations);
            vecTrackIDs.resize((int)(nMaxNumTracks));
            vecTracksMaxDeplacement = new FloatVector();
            vecTracksMaxDeplacement.resize((int)nMaxNumTracks);
            vecTracksMaxReprojectionError = new FloatVector();
            vecTracksMaxReprojectionError.resize((int)(nMaxNumTracks));
            vecTracksMinMaxBaselineAngle = new FloatVector();
            vecTracksMinMaxBaselineAngle.resize((int)(nMaxNumTracks));
            vecTracksMinMatches3D = new IntVector();
            vecTracksMinMatches3D.resize((int)(nMaxNumTracks));
            tracksIndices = new IndexVector();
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
            vecValidParticles3DIndices_ActiveFrame = new IntVector();
            vecValidTracks = new IntVector();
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
            IntVector vecValidParticles3DIndices_ActiveFrame;
            IndexVector tracksIndices;
            IntVector vecTracksMinMatches3D;
            FloatVector vecTracksMinMaxBaselineAngle;
            FloatVector vecTracksMaxReprojectionError;
            FloatVector vecTracksMaxDeplacement;
            IntVector vecTrackIDs;
            Velocity3DVector vecVelocities3D;
            Particle3DVector vecParticles3D;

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

            IntVector vecValidTracks;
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
        public RxFlow.Tools.FlowGrid GetGrid()
        {
            return m_pxFlowGrid;
        }
#endregion

#region void ClearGrid()
        public void ClearGrid()
        {
            RxFlow.Tools.FlowGrid xFlowGrid;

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
        public Particle3DVector GetParticles3DVector()
        {
            return (m_pvecParticles3D);
        }
#endregion

#region std::vector_CRxParticleTrackingVelocity3D* GetVelocities3DVector()
        public Velocity3DVector GetVelocities3DVector()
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
