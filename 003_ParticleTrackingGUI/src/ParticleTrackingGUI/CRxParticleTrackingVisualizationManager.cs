using System;
using System.Linq;

using System.Runtime.InteropServices;


using Jalrono.Net;
using RxFlow.Tools;
using std;


namespace ParticleTrackingGUI
{
    /// <summary> @brief Manager for the visualization of particles and flow vectors computed by the CRxParticleTracking OP
    ///
    /// This class contains all parameters describing the 2D visualization of the OP CRxParticleTracking and encapsulates some methods
    /// to fetch data of the OP and prepare the output for the OpenGL visualization.
    ///
    /// A CRxParticleTrackingVisualizationManager contains all data relevant to the visualization of the OP CRxParticleTracking and may be
    /// derived to fit the needs of different applications.
    /// </summary>
    public class CRxParticleTrackingVisualizationManager : IDisposable
    {

        #region Member

        #region Visualization specific
            protected bool m_bIsGridValid;                                                          /// @brief Internal flag indicating whether resulting grid is valid

            protected double m_dGridColorVelBound;                                                  /// @brief Grid color velocity bound
        #endregion

        #region Metric scene info
            protected double m_dMaxVelocity;                                                        /// @brief Diagnostic: maximum velocity of all particles

            /// <summary>
            /// Neither constructor sets this, so it stays at the field default of 0 until assigned.
            /// </summary>
            protected double m_dMaxDisplacement;                                                    /// @brief Diagnostic: maximum displacement of all particles between two consecutive stereo frames

            protected Vector3D m_vecPosMax;                                                         /// @brief Diagnostic: maximum 3D space position of all particles

            protected Vector3D m_vecPosMin;                                                         /// @brief Diagnostic: minimum 3D space position of all particles
        #endregion

        #region Visualization output
            /// <summary>
            /// Indexed per estimation. Each entry holds that estimation's colored points.
            /// </summary>
            protected ColorPoint3D[][] m_paParticles3Dnet;                                          /// @brief Size based array of particles (with drawing color)

            protected LineStrip3D[][] m_paVelocities3Dnet;                                          /// @brief Size based array of particle flow vectors (with drawing color)
        #endregion

        #region Dynamic containers
            /// @cond NOT_DOCUMENTED

            protected unsafe Particle3DVector* m_pvecParticles3D;                                   /// @brief 3D space particle STD vector

            protected unsafe Velocity3DVector* m_pvecVelocities3D;                                  /// @brief 3D space flow vector STD vector

            protected unsafe IntVector* m_pvecTrackIDs;                                             /// @brief 3D track ID map STD vector

            protected unsafe FloatVector* m_pvecTracksMaxReprojectionError;                         /// @brief Track maximum 3D back-projection error STD vector

            protected unsafe FloatVector* m_pvecTracksMinMaxBaselineAngle;                          /// @brief Track minumum maximum baseline angle STD vector

            protected unsafe FloatVector* m_pvecTracksMaxDeplacement;                               /// @brief Track STD vector

            protected unsafe MatchCountVector* m_pvecTracksMinMatches3D;                            /// @brief Track STD vector

            protected unsafe IndexVector* m_pvecTracksIndices;                                      /// @brief Track STD vector

            protected int m_iLastImageIndex_VisualizationResult3D;                                  /// @brief Last recognized image index (lower bound of current processing)

            protected unsafe IntVector* m_pvecValidParticles3DIndices_ActiveFrame;                  /// @brief Particle index result STD vector from the CRxParticleTracking OP

            protected unsafe IntVector* m_pvecValidTracks;                                          /// @brief Valud track disparity position STD vector
            /// @endcond
        #endregion

        #region Grid output
            protected unsafe FlowGrid* m_pxFlowGrid;                                                    /// @brief Flow grid representation of the CRxParticleTracking OP

            protected unsafe SRxPTVisualizationConfig* m_pxLastVisualizationConfig;                     /// @brief Last visualization configuration (to detect changes of interest in the current configuration)

            /// <summary>
            /// Managed object, created only by the primary constructor. The protected constructor
            /// leaves it null.
            /// </summary>
            protected CRxParticleTrackingGridConfiguration m_pxLastGridConfig;                      /// @brief Last grid configuration (to detect changes of interest in the current configuration)
        #endregion
        #endregion

        #region Method definition

        #region Interface methods
            /// @cond NOT_DOCUMENTED
            /// <summary> @brief Primary constructor of the CRxParticleTrackingVisualizationManager class</summary>
            /// @details Allocates memory for local result allocation and the visualization output
            /// @param[in] nMaxNumEstimations Maximum number of 3D points that may be used
            /// @param[in,out] xConfig Visualization configuration
            public unsafe CRxParticleTrackingVisualizationManager( UInt64 nMaxNumEstimations, SRxPTVisualizationConfig* xConfig)
            {
                // Visualization specific
                m_bIsGridValid = false;

                // NaN marks the velocity bound as not yet set. Every comparison with NaN is false,
                // so test it with Double.IsNaN rather than ==.
                m_dGridColorVelBound = Double.NaN;

                // Metric scene info
                m_dMaxVelocity = 0.0;
                // Until extremes are computed, both bounds report the origin and the maximum
                // velocity reports 0.
                m_vecPosMax = new Vector3D(0.0, 0.0, 0.0);
                m_vecPosMin = new Vector3D(0.0, 0.0, 0.0);

                // Visualization output
                m_paParticles3Dnet = new ColorPoint3D[(int)nMaxNumEstimations][];
                // Only the outer array is created, with length nMaxNumEstimations. Every inner
                // array stays null until it is assigned. The count must fit in an int: larger
                // values truncate in the cast, and a negative result makes the allocation throw.
                m_paVelocities3Dnet = new LineStrip3D[(int)nMaxNumEstimations][];


                // Dynamic containers
                m_pvecParticles3D = Particle3DVector.New(nMaxNumEstimations);
                m_pvecVelocities3D = Velocity3DVector.New(nMaxNumEstimations);
                m_pvecTrackIDs = IntVector.New();

                // Each per-track container gets 20 slots per estimation, so 1000 estimations give
                // 20000 entries. The product is an unchecked ulong, so a very large count wraps
                // silently instead of failing.
                const ulong c_iBaseMultiplier = 20;
                m_pvecTrackIDs->resize(nMaxNumEstimations * c_iBaseMultiplier);

                m_pvecTracksMaxDeplacement = FloatVector.New();
                m_pvecTracksMaxDeplacement->resize(nMaxNumEstimations * c_iBaseMultiplier);

                m_pvecTracksMinMaxBaselineAngle = FloatVector.New();
                m_pvecTracksMinMaxBaselineAngle->resize(nMaxNumEstimations * c_iBaseMultiplier);

                m_pvecTracksMaxReprojectionError = FloatVector.New();
                m_pvecTracksMaxReprojectionError->resize(nMaxNumEstimations * c_iBaseMultiplier);

                m_pvecTracksMinMatches3D = MatchCountVector.New();
                m_pvecTracksMinMatches3D->resize(nMaxNumEstimations * c_iBaseMultiplier);

                m_pvecTracksIndices = IndexVector.New();
                m_pvecTracksIndices->resize(nMaxNumEstimations * c_iBaseMultiplier);


                // -1 means no image index has been recognized yet, since valid indices start at 0.
                m_iLastImageIndex_VisualizationResult3D = -1;

                m_pvecValidParticles3DIndices_ActiveFrame = IntVector.New();
                m_pvecValidTracks = IntVector.New();


                // Grid output
                m_pxFlowGrid = null;
                // Allocated natively, so later configurations can be compared against it for
                // changes of interest.
                m_pxLastVisualizationConfig = SRxPTVisualizationConfig.New();
                m_pxLastGridConfig = new CRxParticleTrackingGridConfiguration();
            }
            /// @endcond

            /// <summary> @brief Protected constructor of the CRxParticleTrackingVisualizationManager class</summary>
            /// @details Prevents default construction (forces user to specify memory allocation)
            protected unsafe CRxParticleTrackingVisualizationManager()
            {
                // Visualization specific
                m_bIsGridValid = false;

                // Dynamic containers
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


                // Same sentinel as the primary constructor: no image index recognized yet.
                m_iLastImageIndex_VisualizationResult3D = -1;


                // Visualization output
                m_paParticles3Dnet = null;
                m_paVelocities3Dnet = null;

                // Metric scene info
                m_vecPosMax = new Vector3D(0.0, 0.0, 0.0);
                m_vecPosMin = new Vector3D(0.0, 0.0, 0.0);
                m_dMaxVelocity = 0.0;

                
                // Grid output
                m_pxFlowGrid = null;
                // The protected constructor still allocates the last configuration, so both
                // construction paths hold one.
                m_pxLastVisualizationConfig = SRxPTVisualizationConfig.New();
            }

        
            /// <summary> @brief Member function to force memory explicit memory de-allocation</summary>
            private unsafe void Clear()
            {
                // Each container is deleted only when allocated, because the protected constructor
                // leaves all of them null. The pointers are not reset afterwards, so this must run
                // at most once per instance.
                if (m_pvecParticles3D != null)
                {
                    Particle3DVector.Delete(m_pvecParticles3D);
                }

                if (m_pvecVelocities3D != null)
                {
                    Velocity3DVector.Delete(m_pvecVelocities3D);
                }

                if (m_pvecTrackIDs != null)
                {
                    IntVector.Delete(m_pvecTrackIDs);
                }

                if (m_pvecTracksMaxDeplacement != null)
                {
                    FloatVector.Delete(m_pvecTracksMaxDeplacement);
                }

                if (m_pvecTracksMaxReprojectionError != null)
                {
                    FloatVector.Delete(m_pvecTracksMaxReprojectionError);
                }

                if (m_pvecTracksMinMaxBaselineAngle != null)
                {
                    FloatVector.Delete(m_pvecTracksMinMaxBaselineAngle);
                }

                if (m_pvecTracksMinMatches3D != null)
                {
                    MatchCountVector.Delete(m_pvecTracksMinMatches3D);
                }

                if (m_pvecTracksIndices != null)
                {
                    IndexVector.Delete(m_pvecTracksIndices);
                }

                if (m_pvecValidParticles3DIndices_ActiveFrame != null)
                {
                    IntVector.Delete(m_pvecValidParticles3DIndices_ActiveFrame);
                }

                if (m_pvecValidTracks != null)
                {
                    IntVector.Delete(m_pvecValidTracks);
                }
            }


            /// <summary> @brief Member function to resize the containers (and arrays) for accesing internal parameter</summary>
            /// @param[in] nNumEstimations Target vector size
            public unsafe void Resize(UInt64 nNumEstimations)
            {
                // Only the particle and velocity containers change size. The track containers keep
                // the size set at construction. This needs the containers from the primary
                // constructor, because the protected constructor leaves them null.
                m_pvecParticles3D->resize(nNumEstimations);
                m_pvecVelocities3D->resize(nNumEstimations);
            }


            /// <summary> @brief Member function to query whether grid is valid</summary>
            /// @return If not true, grid is invalid
            public bool IsGridValid()
            {
                // False after construction, until the flag is set.
                return m_bIsGridValid;
            }


            /// <summary> @brief Get number of valid particles</summary>
            unsafe public UInt64 GetNumberOfValidParticles3D()
            {
                // This is the number of valid particle indices for the active frame, not the
                // capacity passed to the constructor.
                return (UInt64)m_pvecValidParticles3DIndices_ActiveFrame->size();
            }


            /// <summary> @brief Returns pointer to grid representation of the flow field</summary>
            /// @return Pointer to flow grid representation
            unsafe public FlowGrid* GetGrid()
            {
                // Returns null when no grid exists, including after ClearGrid. The grid stays
                // owned by this manager.
                return m_pxFlowGrid;
            }


            /// <summary> @brief Clear internal grid</summary>
            unsafe public void ClearGrid()
            {
                // Deleting only a non-null grid and then clearing the pointer lets ClearGrid run
                // repeatedly. Afterwards GetGrid reports no grid.
                if (m_pxFlowGrid != null)
                {
                    FlowGrid.Delete(m_pxFlowGrid);
                }

                m_pxFlowGrid = null;
            }


            /// <summary> @brief Returns maximum 3D space position of all particles</summary>
            /// @return Maximum 3D space position of all particles (diagnositcs)
             public Vector3D GetMaxPos()
            {
                return m_vecPosMax;
            }


            /// <summary> @brief Returns minimum 3D space position of all particles</summary>
            /// @return Minimum 3D space position of all particles (diagnositcs)
             public Vector3D GetMinPos()
            {
                return m_vecPosMin;
            }

            /// <summary> @brief Returns maximum 3D space velocity of all particles</summary>
            /// @return Maximum 3D space velocity of all particles (diagnositcs)
            public double GetMaxVelocity()
            {
                return m_dMaxVelocity;
            }

            /// <summary> @brief Returns maximum 3D space instantaneous velocity of all particles</summary>
            /// @return Maximum 3D space velocity of all particles (diagnositcs)
            public double GetMaxDisplacement()
            {
                return m_dMaxDisplacement;
            }


            /// <summary> @brief Returns current pointer to particle vector container</summary>
            /// @return Member pointer to particle vector container
            unsafe public Particle3DVector* GetParticles3DVector()
            {
                // The container stays owned by this manager and is deleted on Dispose, so callers
                // must not delete it or use it afterwards.
                return m_pvecParticles3D;
            }


            /// <summary> @brief Returns current pointer to velocity vector container</summary>
            /// @return Member pointer to velocity vector container
            unsafe public Velocity3DVector* GetVelocities3DVector()
            {
                // Owned by this manager like the particle container, so it becomes invalid after
                // Dispose.
                return m_pvecVelocities3D;
            }

        #endregion

        #region De/Constructor


            /// <summary> @brief Dispose all dynamic memory, is called by the Dispose() interface routine of the class instance</summary>
            /// @param[in] bDisposing Dispose all resources if set to true
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
            {
                // Native containers are released only on the explicit dispose path. With
                // bDisposing false, nothing is freed here.
                if (bDisposing)
                {
                    // free unmanaged resources
                    Clear();
                }
            }
 
            /// <summary> @brief Dispose routine of the CRxParticleTrackingVisualizationManager class passing down to the overloaded Dispose routine</summary>
            public void Dispose()
            {
                Dispose(true);
                // The native memory is already released by Dispose(true), so finalization is
                // suppressed.
                GC.SuppressFinalize(this);
            }
        #endregion
        #endregion
    }
}
