using System;
using System.Collections.Generic;
using System.Drawing;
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
                // leaves all of them null. The pointers are reset afterwards, so a second Dispose
                // frees nothing twice.
                if (m_pvecParticles3D != null)
                {
                    Particle3DVector.Delete(m_pvecParticles3D);
                    m_pvecParticles3D = null;
                }

                if (m_pvecVelocities3D != null)
                {
                    Velocity3DVector.Delete(m_pvecVelocities3D);
                    m_pvecVelocities3D = null;
                }

                if (m_pvecTrackIDs != null)
                {
                    IntVector.Delete(m_pvecTrackIDs);
                    m_pvecTrackIDs = null;
                }

                if (m_pvecTracksMaxDeplacement != null)
                {
                    FloatVector.Delete(m_pvecTracksMaxDeplacement);
                    m_pvecTracksMaxDeplacement = null;
                }

                if (m_pvecTracksMaxReprojectionError != null)
                {
                    FloatVector.Delete(m_pvecTracksMaxReprojectionError);
                    m_pvecTracksMaxReprojectionError = null;
                }

                if (m_pvecTracksMinMaxBaselineAngle != null)
                {
                    FloatVector.Delete(m_pvecTracksMinMaxBaselineAngle);
                    m_pvecTracksMinMaxBaselineAngle = null;
                }

                if (m_pvecTracksMinMatches3D != null)
                {
                    MatchCountVector.Delete(m_pvecTracksMinMatches3D);
                    m_pvecTracksMinMatches3D = null;
                }

                if (m_pvecTracksIndices != null)
                {
                    IndexVector.Delete(m_pvecTracksIndices);
                    m_pvecTracksIndices = null;
                }

                if (m_pvecValidParticles3DIndices_ActiveFrame != null)
                {
                    IntVector.Delete(m_pvecValidParticles3DIndices_ActiveFrame);
                    m_pvecValidParticles3DIndices_ActiveFrame = null;
                }

                if (m_pvecValidTracks != null)
                {
                    IntVector.Delete(m_pvecValidTracks);
                    m_pvecValidTracks = null;
                }

                if (m_pxLastVisualizationConfig != null)
                {
                    MyRx.MyRx.delete(m_pxLastVisualizationConfig);
                    m_pxLastVisualizationConfig = null;
                }

                ClearGrid();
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
                return m_pvecValidParticles3DIndices_ActiveFrame->size();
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


            /// <summary> @brief Number of tracks that passed the filters of the last visualization</summary>
            unsafe public UInt64 GetNumberOfValidTracks()
            {
                return m_pvecValidTracks->size();
            }


            /// <summary> @brief Computes the flow grid when there is none or the grid configuration changed</summary>
            /// @details Only velocities whose particles pass the configuration's data constraints are used
            /// @param[in] xGridConfig Grid configuration to use
            /// @return True when the grid was computed
            unsafe public bool ComputeGrid(CRxParticleTrackingGridConfiguration xGridConfig)
            {
                bool bChanged = m_pxFlowGrid == null || !m_bIsGridValid || xGridConfig.CheckGridConfigChanged(m_pxLastGridConfig);
                m_pxLastGridConfig.Set(xGridConfig);
                if (!bChanged)
                    return false;

                ClearGrid();
                double[] adX = xGridConfig.GridBoundsX, adY = xGridConfig.GridBoundsY, adZ = xGridConfig.GridBoundsZ;
                m_pxFlowGrid = FlowGrid.New(new Vector3D(adX[0], adY[0], adZ[0]), new Vector3D(adX[1], adY[1], adZ[1]), xGridConfig.GridResX, xGridConfig.GridResY, xGridConfig.GridResZ);
                for (int i = 0; i < (int)m_pvecVelocities3D->size(); i++)
                {
                    foreach (CRxVelocity3D xVel in (*m_pvecVelocities3D)[i])
                    {
                        CRxParticle3D p = xVel.Particle;
                        if (p.MatchCount >= xGridConfig.MinMatchCount && p.ReprojectionError <= xGridConfig.MaxReprojError && p.BaselineAngle >= xGridConfig.MinBaselineAngle
                            && p.OverallQuality >= xGridConfig.MinOverallQuality && (xGridConfig.MaxVelocity == 0 || xVel.Speed <= xGridConfig.MaxVelocity))
                            m_pxFlowGrid->AddMeasure(new Vector3D(p.X, p.Y, p.Z), new Vector3D(xVel.VX, xVel.VY, xVel.VZ));
                    }
                }
                double[] adVX = xGridConfig.VelBoundsX, adVY = xGridConfig.VelBoundsY, adVZ = xGridConfig.VelBoundsZ;
                m_pxFlowGrid->Compute(xGridConfig.MinGridCellParticles, new Vector3D(adVX[0], adVY[0], adVZ[0]), new Vector3D(adVX[1], adVY[1], adVZ[1]));
                m_bIsGridValid = true;
                return true;
            }


            /// <summary> @brief Draws the results of the active image, the tracks or the grid, by the mode of the configuration</summary>
            /// @param[out] puNumDrawnPoints Number of points drawn in the positions view
            /// @param[out] puNumDrawnLines Number of lines drawn in the movement view
            /// @param[in] xViewPositions Positions view (3D particles)
            /// @param[in] xViewMovements Movement view (velocities, tracks, grid)
            /// @param[in] iActiveImg Estimation index of the active image
            /// @param[in] xConfig Visualization configuration (mode and filters)
            unsafe public void VisualizationResult3D(uint* puNumDrawnPoints, uint* puNumDrawnLines, CLUViz.Net.View3dTool xViewPositions, CLUViz.Net.View3dTool xViewMovements, int iActiveImg, SRxPTVisualizationConfig* xConfig)
            {
                *m_pxLastVisualizationConfig = *xConfig;
                m_iLastImageIndex_VisualizationResult3D = iActiveImg;
                UpdateDiagnostics();
                UpdateTracks(xConfig);
                if (xViewPositions == null || xViewMovements == null)
                    return;

                xViewPositions.Clear();
                xViewMovements.Clear();
                List<ColorPoint3D> lPoints = new List<ColorPoint3D>();
                List<LineStrip3D> lLines = new List<LineStrip3D>();
                switch ((ERxParticleTrackingVisualizationMode)xConfig->eVisMode)
                {
                    case ERxParticleTrackingVisualizationMode.eIMAGE2D:
                        if (iActiveImg < 0 || iActiveImg >= (int)m_pvecParticles3D->size())
                            break;
                        m_pvecValidParticles3DIndices_ActiveFrame->resize(0);
                        CRxParticle3D[] aParticles = (*m_pvecParticles3D)[iActiveImg];
                        for (int i = 0; i < aParticles.Length; i++)
                        {
                            if (IsValid(aParticles[i], xConfig))
                                m_pvecValidParticles3DIndices_ActiveFrame->push_back(i);
                        }
                        m_paParticles3Dnet[iActiveImg] = Enumerable.Range(0, (int)GetNumberOfValidParticles3D())
                            .Select(i => Point(aParticles[(*m_pvecValidParticles3DIndices_ActiveFrame)[i]], Color.LimeGreen)).ToArray();
                        m_paVelocities3Dnet[iActiveImg] = (*m_pvecVelocities3D)[iActiveImg]
                            .Where(v => IsValid(v.Particle, xConfig) && (xConfig->dMaxVelocity == 0 || v.Speed <= xConfig->dMaxVelocity))
                            .Select(v => new LineStrip3D(new[] { Position(v.Particle), new Vector3D(v.Particle.X + v.VX * xConfig->dVelocityScale, v.Particle.Y + v.VY * xConfig->dVelocityScale, v.Particle.Z + v.VZ * xConfig->dVelocityScale) }, Color.Yellow)).ToArray();
                        lPoints.AddRange(m_paParticles3Dnet[iActiveImg]);
                        lLines.AddRange(m_paVelocities3Dnet[iActiveImg]);
                        break;
                    case ERxParticleTrackingVisualizationMode.eTRACK3D:
                    case ERxParticleTrackingVisualizationMode.eSINGLETRACK3D:
                        bool bSingle = xConfig->eVisMode == (int)ERxParticleTrackingVisualizationMode.eSINGLETRACK3D;
                        for (int k = 0; k < (int)m_pvecValidTracks->size(); k++)
                        {
                            if (bSingle && k != xConfig->iTrackIndex)
                                continue;
                            List<CRxParticle3D> lTrack = (*m_pvecTracksIndices)[(*m_pvecValidTracks)[k]];
                            lPoints.AddRange(lTrack.Select(p => Point(p, Color.LimeGreen)));
                            lLines.Add(new LineStrip3D(lTrack.Select(Position).ToArray(), Color.Yellow));
                        }
                        break;
                    case ERxParticleTrackingVisualizationMode.eGRID3D:
                        if (m_pxFlowGrid == null || !m_bIsGridValid)
                            break;
                        if (Double.IsNaN(m_dGridColorVelBound))
                            m_dGridColorVelBound = Math.Max(m_dMaxVelocity, 1e-9);
                        for (int i = 0; i < m_pxFlowGrid->GetCellCount(); i++)
                        {
                            Vector3D c = m_pxFlowGrid->GetCellCenter(i), v = m_pxFlowGrid->GetCellVelocity(i);
                            if (v.X == 0 && v.Y == 0 && v.Z == 0)
                                continue;
                            lPoints.Add(new ColorPoint3D(c, Color.LimeGreen));
                            if (m_pxLastGridConfig.VisualizationType == ERxPivGridVisualizationType.GRID)
                            {
                                int iRed = (int)Math.Min(255, 255 * Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z) / m_dGridColorVelBound);
                                lLines.Add(new LineStrip3D(new[] { c, new Vector3D(c.X + v.X * xConfig->dVelocityScale, c.Y + v.Y * xConfig->dVelocityScale, c.Z + v.Z * xConfig->dVelocityScale) }, Color.FromArgb(255, iRed, 255 - iRed, 0)));
                            }
                        }
                        if (m_pxLastGridConfig.VisualizationType == ERxPivGridVisualizationType.FLOWLINES)
                            lLines.AddRange(m_pxFlowGrid->ComputeFlowLines(m_pxLastGridConfig.NumFlowLines, m_pxLastGridConfig.FlowLineStepScale, m_pxLastGridConfig.MinNumFlowLineNodes, m_pxLastGridConfig.MaxNumFlowLineNodes)
                                .Select(l => new LineStrip3D(l, Color.Yellow)));
                        break;
                }
                xViewPositions.AddPoints(lPoints);
                xViewMovements.AddLineStrips(lLines);
                *puNumDrawnPoints = (uint)lPoints.Count;
                *puNumDrawnLines = (uint)lLines.Count;
            }


            /// <summary> @brief Whether a 3D particle passes the quality filters of the configuration</summary>
            unsafe private static bool IsValid(CRxParticle3D p, SRxPTVisualizationConfig* xConfig)
            {
                return p.BaselineAngle >= xConfig->dMinBaselineAngle && p.ReprojectionError <= xConfig->dMaxReprojectionError
                    && p.MatchCount >= xConfig->uMinMatchCount && p.OverallQuality >= xConfig->dMinOverallQuality;
            }

            private static Vector3D Position(CRxParticle3D p)
            {
                return new Vector3D(p.X, p.Y, p.Z);
            }

            private static ColorPoint3D Point(CRxParticle3D p, Color xColor)
            {
                return new ColorPoint3D(Position(p), xColor);
            }


            /// <summary> @brief Extremes of positions, velocities and displacements of all particles</summary>
            unsafe private void UpdateDiagnostics()
            {
                List<CRxParticle3D> lAll = new List<CRxParticle3D>();
                for (int i = 0; i < (int)m_pvecParticles3D->size(); i++)
                    lAll.AddRange((*m_pvecParticles3D)[i]);
                if (lAll.Count > 0)
                {
                    m_vecPosMin = new Vector3D(lAll.Min(p => p.X), lAll.Min(p => p.Y), lAll.Min(p => p.Z));
                    m_vecPosMax = new Vector3D(lAll.Max(p => p.X), lAll.Max(p => p.Y), lAll.Max(p => p.Z));
                }
                for (int i = 0; i < (int)m_pvecVelocities3D->size(); i++)
                {
                    foreach (CRxVelocity3D v in (*m_pvecVelocities3D)[i])
                    {
                        m_dMaxVelocity = Math.Max(m_dMaxVelocity, v.Speed);
                        m_dMaxDisplacement = Math.Max(m_dMaxDisplacement, Math.Sqrt(v.DX * v.DX + v.DY * v.DY + v.DZ * v.DZ));
                    }
                }
            }


            /// <summary> @brief Groups the particles into tracks and keeps those that pass the filters</summary>
            /// @details A track passes when it is at least the minimum track length long, its worst particle
            /// passes the quality filters and its fastest step is within the maximum velocity (0 = no limit)
            unsafe private void UpdateTracks(SRxPTVisualizationConfig* xConfig)
            {
                Dictionary<int, int> xSlots = new Dictionary<int, int>();
                m_pvecTrackIDs->resize(0);
                for (int i = 0; i < (int)m_pvecParticles3D->size(); i++)
                {
                    foreach (CRxParticle3D p in (*m_pvecParticles3D)[i])
                    {
                        int k;
                        if (!xSlots.TryGetValue(p.TrackID, out k))
                        {
                            k = xSlots[p.TrackID] = (int)m_pvecTrackIDs->size();
                            m_pvecTrackIDs->push_back(p.TrackID);
                        }
                    }
                }
                ulong nTracks = m_pvecTrackIDs->size();
                m_pvecTracksIndices->resize(0);
                m_pvecTracksIndices->resize(nTracks);
                m_pvecTracksMaxReprojectionError->resize(0);
                m_pvecTracksMaxReprojectionError->resize(nTracks);
                m_pvecTracksMinMaxBaselineAngle->resize(0);
                m_pvecTracksMinMaxBaselineAngle->resize(nTracks);
                m_pvecTracksMinMatches3D->resize(0);
                m_pvecTracksMinMatches3D->resize(nTracks);
                m_pvecTracksMaxDeplacement->resize(0);
                m_pvecTracksMaxDeplacement->resize(nTracks);
                for (int i = 0; i < (int)m_pvecParticles3D->size(); i++)
                {
                    foreach (CRxParticle3D p in (*m_pvecParticles3D)[i])
                    {
                        int k = xSlots[p.TrackID];
                        List<CRxParticle3D> lTrack = (*m_pvecTracksIndices)[k];
                        bool bFirst = lTrack.Count == 0;
                        lTrack.Add(p);
                        (*m_pvecTracksMaxReprojectionError)[k] = (float)Math.Max(bFirst ? 0 : (*m_pvecTracksMaxReprojectionError)[k], p.ReprojectionError);
                        (*m_pvecTracksMinMaxBaselineAngle)[k] = (float)(bFirst ? p.BaselineAngle : Math.Min((*m_pvecTracksMinMaxBaselineAngle)[k], p.BaselineAngle));
                        (*m_pvecTracksMinMatches3D)[k] = bFirst ? p.MatchCount : Math.Min((*m_pvecTracksMinMatches3D)[k], p.MatchCount);
                    }
                    foreach (CRxVelocity3D v in (*m_pvecVelocities3D)[i])
                    {
                        int k = xSlots[v.Particle.TrackID];
                        (*m_pvecTracksMaxDeplacement)[k] = (float)Math.Max((*m_pvecTracksMaxDeplacement)[k], v.Speed);
                    }
                }
                m_pvecValidTracks->resize(0);
                for (int k = 0; k < (int)nTracks; k++)
                {
                    List<CRxParticle3D> lTrack = (*m_pvecTracksIndices)[k];
                    if (lTrack.Count >= xConfig->iMinTrackLength
                        && (*m_pvecTracksMaxReprojectionError)[k] <= xConfig->dMaxReprojectionError
                        && (*m_pvecTracksMinMaxBaselineAngle)[k] >= xConfig->dMinBaselineAngle
                        && (*m_pvecTracksMinMatches3D)[k] >= xConfig->uMinMatchCount
                        && lTrack.Min(p => p.OverallQuality) >= xConfig->dMinOverallQuality
                        && (xConfig->dMaxVelocity == 0 || (*m_pvecTracksMaxDeplacement)[k] <= xConfig->dMaxVelocity))
                        m_pvecValidTracks->push_back(k);
                }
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
