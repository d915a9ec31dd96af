/*
 * Keeps the storage behind the 3D particle tracking view: per-estimation particle and velocity
 * vectors, per-track statistic vectors, a flow grid, and the cached position bounds and speed
 * limits. The public constructor sizes every vector up front. The protected constructor leaves
 * them null. The getters hand back the stored objects themselves, so callers read and fill the
 * same vectors the manager later releases. Dispose(true) runs DestructHelper, which releases the
 * vectors, and then ClearGrid, which releases the flow grid; nothing else frees them.
 */
using System;
using Jalrono.Net;
using RxFlow.Tools;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace ParticleTrackingGUI
{
    public class CRxParticleTrackingVisualizationManager : IDisposable
    {
        /// <summary>
        /// Reported by IsGridValid; both constructors start it at false.
        /// </summary>
        protected bool m_bIsGridValid;
        protected double m_dGridColorVelBound;
        protected double m_dMaxVelocity;
        protected double m_dMaxDisplacement;
        protected Vector3D m_vecPosMax;
        protected Vector3D m_vecPosMin;
        /// <summary>
        /// The outer length of both jagged arrays is nMaxNumEstimations; the constructor leaves
        /// each inner array null.
        /// </summary>
        protected Jalrono.Net.ColorPoint3D[][] m_paParticles3Dnet;
        protected Jalrono.Net.LineStrip3D[][] m_paVelocities3Dnet;
        protected Particle3DVector m_pvecParticles3D;
        protected Velocity3DVector m_pvecVelocities3D;
        /// <summary>
        /// The per-track vectors from here down to m_pvecTracksIndices all get nMaxNumTracks
        /// entries in the public constructor, twenty times the estimation count.
        /// </summary>
        protected IntVector m_pvecTrackIDs;
        protected FloatVector m_pvecTracksMaxReprojectionError;
        protected FloatVector m_pvecTracksMinMaxBaselineAngle;
        protected FloatVector m_pvecTracksMaxDeplacement;
        protected IntVector m_pvecTracksMinMatches3D;
        protected IndexVector m_pvecTracksIndices;
        /// <summary>
        /// Starts at -1, which lies outside any array index range.
        /// </summary>
        protected int m_iLastImageIndex_VisualizationResult3D;
        protected IntVector m_pvecValidParticles3DIndices_ActiveFrame;
        protected IntVector m_pvecValidTracks;
        protected RxFlow.Tools.FlowGrid m_pxFlowGrid;
        protected SRxPTVisualizationConfig m_pxLastVisualizationConfig;
        protected CRxParticleTrackingGridConfiguration m_pxLastGridConfig;

        /// <summary>
        /// For nMaxNumEstimations = 5 this gives 5 outer slots in each jagged array, 5 particle and
        /// 5 velocity entries, and 100 entries in each per-track vector.
        /// </summary>
        public CRxParticleTrackingVisualizationManager(uint nMaxNumEstimations, SRxPTVisualizationConfig xConfig)
        {
            m_bIsGridValid = false;
            m_dGridColorVelBound = CRxParticleTrackingConsts.GridColorVelBound;
            m_dMaxVelocity = 0.0;
            m_vecPosMax = new Vector3D(0.0, 0.0, 0.0);
            m_vecPosMin = new Vector3D(0.0, 0.0, 0.0);
            m_paParticles3Dnet = new Jalrono.Net.ColorPoint3D[(int)nMaxNumEstimations][];
            m_paVelocities3Dnet = new Jalrono.Net.LineStrip3D[(int)nMaxNumEstimations][];
            m_pvecParticles3D = new Particle3DVector();
            m_pvecVelocities3D = new Velocity3DVector();
            m_pvecTrackIDs = new IntVector();
            // Twenty track slots per estimation, computed in uint before each int cast below.
            uint nMaxNumTracks = nMaxNumEstimations * 20;
            m_pvecParticles3D.resize((int)nMaxNumEstimations);
            m_pvecVelocities3D.resize((int)nMaxNumEstimations);
            m_pvecTrackIDs.resize((int)nMaxNumTracks);
            m_pvecTracksMaxDeplacement = new FloatVector();
            m_pvecTracksMaxDeplacement.resize((int)nMaxNumTracks);
            m_pvecTracksMaxReprojectionError = new FloatVector();
            m_pvecTracksMaxReprojectionError.resize((int)nMaxNumTracks);
            m_pvecTracksMinMaxBaselineAngle = new FloatVector();
            m_pvecTracksMinMaxBaselineAngle.resize((int)nMaxNumTracks);
            m_pvecTracksMinMatches3D = new IntVector();
            m_pvecTracksMinMatches3D.resize((int)nMaxNumTracks);
            m_pvecTracksIndices = new IndexVector();
            m_pvecTracksIndices.resize((int)nMaxNumTracks);
            // The valid-index vectors below start empty, so GetNumberOfValidParticles3D returns 0
            // until they are filled.
            m_iLastImageIndex_VisualizationResult3D = -1;
            m_pvecValidParticles3DIndices_ActiveFrame = new IntVector();
            m_pvecValidTracks = new IntVector();
            m_pxLastVisualizationConfig = new SRxPTVisualizationConfig();
            // No grid exists yet; GetGrid returns null and ClearGrid does nothing until one is
            // assigned.
            m_pxFlowGrid = null;
            m_pxLastGridConfig = new CRxParticleTrackingGridConfiguration();
        }

        /// <summary>
        /// Leaves every vector and both jagged arrays null. On such an instance the vector getters
        /// return null, and Resize and GetNumberOfValidParticles3D dereference null, so a derived
        /// class has to assign the fields before use.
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
m_vecPosMax = new Vector3D(0.0,0.0,0.0);
m_vecPosMin = new Vector3D(0.0,0.0,0.0);
m_pxFlowGrid = null;
m_pxLastVisualizationConfig = new SRxPTVisualizationConfig();
        }

        /// <summary>
        /// Calls Dispose on each vector field that is not null, so it also runs on instances built
        /// by the protected constructor. It leaves the jagged arrays and the flow grid alone;
        /// ClearGrid releases the grid.
        /// </summary>
        private void DestructHelper()
        {
            if (m_pvecValidParticles3DIndices_ActiveFrame != null)
            {
                m_pvecValidParticles3DIndices_ActiveFrame.Dispose();
            }

            if (m_pvecTracksIndices != null)
            {
                m_pvecTracksIndices.Dispose();
            }

            if (m_pvecTracksMinMatches3D != null)
            {
                m_pvecTracksMinMatches3D.Dispose();
            }

            if (m_pvecTracksMinMaxBaselineAngle != null)
            {
                m_pvecTracksMinMaxBaselineAngle.Dispose();
            }

            if (m_pvecTracksMaxReprojectionError != null)
            {
                m_pvecTracksMaxReprojectionError.Dispose();
            }

            if (m_pvecTracksMaxDeplacement != null)
            {
                m_pvecTracksMaxDeplacement.Dispose();
            }

            if (m_pvecTrackIDs != null)
            {
                m_pvecTrackIDs.Dispose();
            }

            if (m_pvecVelocities3D != null)
            {
                m_pvecVelocities3D.Dispose();
            }

            if (m_pvecParticles3D != null)
            {
                m_pvecParticles3D.Dispose();
            }

            if (m_pvecValidTracks != null)
            {
                m_pvecValidTracks.Dispose();
            }
        }

#region void Resize(uint nNumEstimations)
        /// <summary>
        /// Changes only the particle and velocity vectors; the per-track vectors and the jagged
        /// arrays keep the sizes the constructor gave them.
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
        /// <summary>
        /// Counts the entries in the active-frame index vector rather than the particle vector, so
        /// it can be smaller than the size set by Resize.
        /// </summary>
        public uint GetNumberOfValidParticles3D()
        {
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
        /// <summary>
        /// Setting the field to null after disposing makes a second call a no-op and makes GetGrid
        /// return null rather than a disposed grid.
        /// </summary>
        public void ClearGrid()
        {
            if (m_pxFlowGrid != null)
            {
                m_pxFlowGrid.Dispose();
            }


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
        /// With disposing false nothing is released, since every member here is released through
        /// its own Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestructHelper();
                ClearGrid();
            }
        }

        /// <summary>
        /// Finalization is suppressed because Dispose(true) has already released everything this
        /// class holds.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion

    }
}
