/*
 * Holds the parameters for turning tracked 3D particles into a velocity grid, for building and
 * animating flowlines over that grid, and for accepting tracking results, and shows them as
 * annotated properties for a property grid. The default constructor fills in defaults, while the
 * copy constructor and Set copy every field verbatim. CheckGridConfigChanged compares only the
 * grid, clamp and tracking-constraint fields. The resolution and bounds setters keep each step
 * size equal to the axis span divided by its cell count, and each recomputes from the other's
 * current value, so setting them in either order ends consistent. The bounds and velocity-clamp
 * setters take two-element arrays and collapse an inverted pair to a single value.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
using RxAppUtils;

namespace ParticleTrackingGUI
{
    /// <summary>
    /// CRxParticleTrackingGridConfiguration, encapsules PIV Grid configuration.
    /// </summary>
    public class CRxParticleTrackingGridConfiguration
    {
        #region fields

        /// <summary>
        /// Velocity scale.
        /// </summary>
        public double dVelocityScale;

        /// <summary>
        /// Scale for flowline animation.
        /// </summary>
        protected double dFlowlineVelocityScale;
        /// <summary>
        /// Scale for particle density controls on flowlines.
        /// </summary>
        protected double dPointsPerUnitScale;
        /// <summary>
        /// Scale for glow control on flowlines (i.e. motion-blur/streak).
        /// </summary>
        protected double dGlowLengthScale;

        /// <summary>
        /// Minimum number of accepted neighbors for grid cells in flowline computation.
        /// </summary>
        protected uint uMinGridNeighborCells;

        /// <summary>
        /// Grid region max x (mm).
        /// </summary>
        protected double dGridMaxX_MM;
        /// <summary>
        /// Grid region min x (mm).
        /// </summary>
        protected double dGridMinX_MM;
        /// <summary>
        /// Grid region max y (mm).
        /// </summary>
        protected double dGridMaxY_MM;
        /// <summary>
        /// Grid region min y (mm).
        /// </summary>
        protected double dGridMinY_MM;
        /// <summary>
        /// Grid region max z (mm).
        /// </summary>
        protected double dGridMaxZ_MM;
        /// <summary>
        /// Grid region min z (mm).
        /// </summary>
        protected double dGridMinZ_MM;
        /// <summary>
        /// Maximum x velocity (mm/s).
        /// </summary>
        protected double dVelMaxX;
        /// <summary>
        /// Minimum x velocity (mm/s).
        /// </summary>
        protected double dVelMinX;
        /// <summary>
        /// Maximum y velocity (mm/s).
        /// </summary>
        protected double dVelMaxY;
        /// <summary>
        /// Minimum y velocity (mm/s).
        /// </summary>
        protected double dVelMinY;
        /// <summary>
        /// Maximum z velocity (mm/s).
        /// </summary>
        protected double dVelMaxZ;
        /// <summary>
        /// Minimum z velocity (mm/s).
        /// </summary>
        protected double dVelMinZ;

        /// <summary>
        /// Grid cells in x axis.
        /// </summary>
        protected uint uGridResX;
        /// <summary>
        /// Grid cells in y axis.
        /// </summary>
        protected uint uGridResY;
        /// <summary>
        /// Grid cells in z axis.
        /// </summary>
        protected uint uGridResZ;

        /// <summary>
        /// Grid x granularity (mm).
        /// </summary>
        protected double dGridStepSizeX_MM;
        /// <summary>
        /// Grid y granularity (mm).
        /// </summary>
        protected double dGridStepSizeY_MM;
        /// <summary>
        /// Grid z granularity (mm).
        /// </summary>
        protected double dGridStepSizeZ_MM;

        /// <summary>
        /// Distance exponent for smoothing do interpolated grid velocities.
        /// </summary>
        protected double dDistanceExponent;

        /// <summary>
        /// Minimum number of particles in grid cell.
        /// </summary>
        protected uint uMinGridCellParticles;

        /// <summary>
        /// Scale for grid vector propagation in flowline generation.
        /// </summary>
        protected double dFlowLineStepScale;

        /// <summary>
        /// Visualization method for grid data as part of PIV computation.
        /// </summary>
        protected ERxPivGridVisualizationType eVisualizationType;

        /// <summary>
        /// Number of flowlines to compute.
        /// </summary>
        protected uint uNumFlowLines;
        /// <summary>
        /// Minimum number of nodes that constitute a stream line to compute.
        /// </summary>
        protected uint uMinNumFlowLineNodes;
        /// <summary>
        /// Maximum number of nodes that constitute a stream line to compute.
        /// </summary>
        protected uint uMaxNumFlowLineNodes;

        // tracking
        /// <summary>
        /// Minimum number of 2D particle matches to accept as tracking result.
        /// </summary>
        protected uint uMinMatchCount;
        /// <summary>
        /// Maximum re-projection error of 3D particles to accept as tracking result.
        /// </summary>
        protected double dMaxReprojError;
        /// <summary>
        /// Min angle between lens baselines to accept as valid configuration.
        /// </summary>
        protected double dMinBaselineAngle;

        /// <summary>
        /// Maximum overall velocity of particles to accept as tracking result.
        /// </summary>
        protected double dMaxVelocity;

        #endregion

        #region setter

        /// <summary>
        /// Set uMinMatchCount.
        /// </summary>
        public void SetMinMatchCount(uint uMinMatchCountIn)
        {
            // Same effect as assigning the MinMatchCount property; the value is stored unchecked,
            // so 0 is kept as is.
            uMinMatchCount = uMinMatchCountIn;
        }

        /// <summary>
        /// Set dMaxReprojError.
        /// </summary>
        public void SetMaxReprojError(double dIn)
        {
            // Same effect as assigning MaxReprojError; no range check is applied.
            dMaxReprojError = dIn;
        }

        /// <summary>
        /// Set dMinBaselineAngle.
        /// </summary>
        public void SetMinBaselineAngle(double dIn)
        {
            // Same effect as assigning MinBaselineAngle; no range check is applied.
            dMinBaselineAngle = dIn;
        }

        /// <summary>
        /// Set dMaxVelocity.
        /// </summary>
        public void SetMaxVelocity(double dIn)
        {
            // Same effect as assigning MaxVelocity; per that property's description, 0 switches
            // the velocity constraint off.
            dMaxVelocity = dIn;
        }

        #endregion

        #region ctor

        /// <summary>
        /// Copy constructor. All fields are overwritten by Set, so the result matches the source
        /// exactly, derived step sizes included. A null argument throws NullReferenceException at
        /// Set's first field read.
        /// </summary>
        public CRxParticleTrackingGridConfiguration(CRxParticleTrackingGridConfiguration xPTGridConfig)
        {
            Set(xPTGridConfig);
        }

        /// <summary>
        /// Default constructor. These defaults match the DefaultValue attributes on the properties
        /// below, which lets a property grid treat an untouched object as unchanged.
        /// </summary>
        public CRxParticleTrackingGridConfiguration()
        {
            // set some defaults...
            // flowline stuff
            dFlowlineVelocityScale = 1;
            dPointsPerUnitScale = 1;
            dGlowLengthScale = 1;

            uMinGridNeighborCells = 8;

            // Bounds of -1..1 give a span of 2 mm per axis; with one cell per axis that yields the
            // 2 mm step sizes set below, so the derived values start out consistent.
            dGridMaxX_MM = 1;
            dGridMinX_MM = -1;
            dGridMaxY_MM = 1;
            dGridMinY_MM = -1;
            dGridMaxZ_MM = 1;
            dGridMinZ_MM = -1;

            // Plus and minus double.MaxValue make the clamp ranges cover every finite velocity, so
            // no clamping takes place by default.
            dVelMaxX = double.MaxValue;
            dVelMinX = -double.MaxValue;
            dVelMaxY = double.MaxValue;
            dVelMinY = -double.MaxValue;
            dVelMaxZ = double.MaxValue;
            dVelMinZ = -double.MaxValue;

            uGridResX = 1;
            uGridResY = 1;
            uGridResZ = 1;

            // Step size equals (max - min) / resolution = (1 - (-1)) / 1 = 2, the same formula the
            // resolution and bounds setters use.
            dGridStepSizeX_MM = 2;
            dGridStepSizeY_MM = 2;
            dGridStepSizeZ_MM = 2;

            dDistanceExponent = 1;

            uMinGridCellParticles = 1;

            dFlowLineStepScale = 1;

            eVisualizationType = ERxPivGridVisualizationType.GRID;

            // Flowline defaults: 4000 lines, each between 20 and 100 nodes.
            uNumFlowLines = 4000;
            uMinNumFlowLineNodes = 20;
            uMaxNumFlowLineNodes = 100;

            // tracking

            uMinMatchCount = 3;
            dMaxReprojError = 1.0;
            dMinBaselineAngle = 1.0;

            // 0 leaves the maximum-velocity constraint switched off, as the MaxVelocity
            // description states.
            dMaxVelocity = 0;
            // dVelocityScale is public and has no property in this class; it is set here and in
            // Set but is not part of CheckGridConfigChanged.
            dVelocityScale = 1;
        }

        #endregion

        #region methods

        /// <summary>
        /// Set the object state; copy values from input object.
        /// </summary>
        /// <param name="xPTGridConfig">CRxParticleTrackingGridConfiguration</param>
        public void Set(CRxParticleTrackingGridConfiguration xPTGridConfig)
        {
            // Plain field copies, with no setter running. The neighbor-cell clamp and the
            // step-size recomputation are therefore bypassed, and the source's values arrive
            // exactly as stored.
            dFlowlineVelocityScale = xPTGridConfig.dFlowlineVelocityScale;
            dPointsPerUnitScale = xPTGridConfig.dPointsPerUnitScale;
            dGlowLengthScale = xPTGridConfig.dGlowLengthScale;

            uMinGridNeighborCells = xPTGridConfig.uMinGridNeighborCells;

            // Min and max are copied together, so an inverted source pair is copied inverted; the
            // collapsing logic in the bounds setters does not run here.
            dGridMinX_MM = xPTGridConfig.dGridMinX_MM;
            dGridMaxX_MM = xPTGridConfig.dGridMaxX_MM;
            dGridMinY_MM = xPTGridConfig.dGridMinY_MM;
            dGridMaxY_MM = xPTGridConfig.dGridMaxY_MM;
            dGridMinZ_MM = xPTGridConfig.dGridMinZ_MM;
            dGridMaxZ_MM = xPTGridConfig.dGridMaxZ_MM;

            dVelMaxX = xPTGridConfig.dVelMaxX;
            dVelMinX = xPTGridConfig.dVelMinX;
            dVelMaxY = xPTGridConfig.dVelMaxY;
            dVelMinY = xPTGridConfig.dVelMinY;
            dVelMaxZ = xPTGridConfig.dVelMaxZ;
            dVelMinZ = xPTGridConfig.dVelMinZ;

            uGridResX = xPTGridConfig.uGridResX;
            uGridResY = xPTGridConfig.uGridResY;
            uGridResZ = xPTGridConfig.uGridResZ;

            // Step sizes are copied rather than derived from the copied bounds and resolution, so
            // the copy keeps whatever step sizes the source holds.
            dGridStepSizeX_MM = xPTGridConfig.dGridStepSizeX_MM;
            dGridStepSizeY_MM = xPTGridConfig.dGridStepSizeY_MM;
            dGridStepSizeZ_MM = xPTGridConfig.dGridStepSizeZ_MM;

            dDistanceExponent = xPTGridConfig.dDistanceExponent;

            uMinGridCellParticles = xPTGridConfig.uMinGridCellParticles;
            
            dFlowLineStepScale = xPTGridConfig.dFlowLineStepScale;

            eVisualizationType = xPTGridConfig.eVisualizationType;

            uNumFlowLines = xPTGridConfig.uNumFlowLines;
            uMinNumFlowLineNodes = xPTGridConfig.uMinNumFlowLineNodes;
            uMaxNumFlowLineNodes = xPTGridConfig.uMaxNumFlowLineNodes;

            // tracking
            uMinMatchCount = xPTGridConfig.uMinMatchCount;
            // The tracking constraints are copied along with the grid settings, so one Set call
            // transfers the whole configuration.
            dMaxReprojError = xPTGridConfig.dMaxReprojError;
            dMinBaselineAngle = xPTGridConfig.dMinBaselineAngle;

            dMaxVelocity = xPTGridConfig.dMaxVelocity;

            dVelocityScale = xPTGridConfig.dVelocityScale;
        }

        /// <summary>
        /// Compare structure values to the values of the input structure.
        /// </summary>
        /// <param name="xRop">a structure for tuple input</param>
        /// <returns>true, if values do not match; false, otherwise</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CheckGridConfigChanged(CRxParticleTrackingGridConfiguration xRop)
        {
            // Despite its name, the flag means "every compared field is equal"; the method returns
            // its negation.
            bool bChangesFlag;

            // The ternary yields the same result as the plain comparison and seeds the AND chain
            // that follows.
            bChangesFlag = (dGridMinX_MM == xRop.dGridMinX_MM) ? true : false;
            bChangesFlag &= dGridMaxX_MM == xRop.dGridMaxX_MM;
            bChangesFlag &= dGridMinY_MM == xRop.dGridMinY_MM;
            bChangesFlag &= dGridMaxY_MM == xRop.dGridMaxY_MM;
            bChangesFlag &= dGridMinZ_MM == xRop.dGridMinZ_MM;
            bChangesFlag &= dGridMaxZ_MM == xRop.dGridMaxZ_MM;

            // Clamp ranges take part in the comparison, so narrowing only a velocity clamp counts
            // as a change.
            bChangesFlag &= dVelMaxX == xRop.dVelMaxX;
            bChangesFlag &= dVelMinX == xRop.dVelMinX;
            bChangesFlag &= dVelMaxY == xRop.dVelMaxY;
            bChangesFlag &= dVelMinY == xRop.dVelMinY;
            bChangesFlag &= dVelMaxZ == xRop.dVelMaxZ;
            bChangesFlag &= dVelMinZ == xRop.dVelMinZ;

            // Step sizes are not compared directly. They are derived from the bounds and
            // resolutions compared here whenever they are set through the properties.
            bChangesFlag &= uGridResX == xRop.uGridResX;
            bChangesFlag &= uGridResY == xRop.uGridResY;
            bChangesFlag &= uGridResZ == xRop.uGridResZ;

            // Not compared: the flowline animation scales, the minimum neighbor cells, the
            // visualization type, the flowline count, node limits and step scale, and
            // dVelocityScale. Changing only those reports no change.
            bChangesFlag &= dDistanceExponent == xRop.dDistanceExponent;

            bChangesFlag &= uMinGridCellParticles == xRop.uMinGridCellParticles;

            // The tracking constraints are compared as well, so raising MinMatchCount from 3 to 4
            // alone yields true.
            bChangesFlag &= uMinMatchCount == xRop.uMinMatchCount;
            bChangesFlag &= dMaxReprojError == xRop.dMaxReprojError;
            bChangesFlag &= dMinBaselineAngle == xRop.dMinBaselineAngle;

            bChangesFlag &= dMaxVelocity == xRop.dMaxVelocity;

            // Example: two default-constructed objects give flag true and return false. If
            // uGridResY differs, for example 1 versus 2, the flag becomes false and the method
            // returns true. Because NaN == NaN is false, a NaN in any compared double always
            // reports a change.
            return !(bChangesFlag);
        }

        #endregion

        #region properties

        /// <summary>
        /// Category, DisplayName, Description and DefaultValue drive how a PropertyGrid groups,
        /// labels and explains the value. DefaultValue also decides when the grid shows a value as
        /// modified and what Reset restores.
        /// </summary>
        [Category("Flowline Animation Parameters")]
        [DisplayName("Particle Density Scale")]
        [Description("Double: scale for number of animated particles on flowlines.")]
        [DefaultValue(1.0)]
        public double PointsPerUnitScale
        {
            set { dPointsPerUnitScale = value; }
            get { return dPointsPerUnitScale; }
        }
        [Category("Flowline Animation Parameters")]
        [DisplayName("Velocity Scale")]
        [Description("Double: scale for velocity of animated particles on flowlines.")]
        [DefaultValue(1.0)]
        public double FlowlineVelocityScale
        {
            set { dFlowlineVelocityScale = value; }
            get { return dFlowlineVelocityScale; }
        }
        [Category("Flowline Animation Parameters")]
        [DisplayName("Trail Length Scale")]
        [Description("Double: scale for trail length of animated particles on flowlines.")]
        [DefaultValue(1.0)]
        public double GlowLengthScale
        {
            set { dGlowLengthScale = value; }
            get { return dGlowLengthScale; }
        }

        /// <summary>
        /// Per its description, the value counts how many of up to 8 neighboring cells must
        /// contribute when flowline velocities are interpolated.
        /// </summary>
        [Category("Flowline Animation Parameters")]
        [DisplayName("Minimum Neighbor Cells")]
        [Description("Unsigned: minimum number of used neighbor cells [1...8] for interpolation of velocities in flowlines.")]
        [DefaultValue(8)]
        public uint MinGridNeighborCells
        {
            // Clamps to the range [1, 8], for example 0 becomes 1, 12 becomes 8 and 5 stays 5. Set
            // and the constructor assign the field directly and skip this clamp.
            set { uMinGridNeighborCells = (value > 8) ? 8 : (value < 1 ? 1 : value); }
            get { return uMinGridNeighborCells; }
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after an edit, so the
        /// recomputed step size shows at once.
        /// </summary>
        [Category("Spatial Properties")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Grid Cells X")]
        [Description("Unsigned: number of grid cells in x axis.")]
        [DefaultValue(1)]
        public uint GridResX
        {
            set
            {
                uGridResX = value;
                // Example: bounds -1..1 and 4 cells give (1 - (-1)) / 4 = 0.5 mm. The division is
                // done in double, so 0 cells yields an infinite step, or NaN when the span is also
                // 0.
                dGridStepSizeX_MM = (dGridMaxX_MM - dGridMinX_MM) / value;
            }
            get { return uGridResX; }
        }
        [Category("Spatial Properties")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Grid Cells Y")]
        [Description("Unsigned: number of grid cells in y axis.")]
        [DefaultValue(1)]
        public uint GridResY
        {
            set
            {
                uGridResY = value;
                // Same derivation as the x axis, using the current y bounds.
                dGridStepSizeY_MM = (dGridMaxY_MM - dGridMinY_MM) / value;
            }
            get { return uGridResY; }
        }
        [Category("Spatial Properties")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Grid Cells Z")]
        [Description("Unsigned: number of grid cells in z axis.")]
        [DefaultValue(1)]
        public uint GridResZ
        {
            set
            {
                uGridResZ = value;
                // Same derivation as the x axis, using the current z bounds.
                dGridStepSizeZ_MM = (dGridMaxZ_MM - dGridMinZ_MM) / value;
            }
            get { return uGridResZ; }
        }

        /// <summary>
        /// Derived value: it changes only through GridResX or GridBoundsX.
        /// </summary>
        [Category("Spatial Properties")]
        [DisplayName("Grid Step Size X")]
        [Description("Double: granularity of grid cells in x axis [mm].")]
        [DefaultValue(2.0)]
        public double GridStepSizeX
        {
            // Any assigned value is discarded, so edits made in the grid to this field have no
            // effect.
            set { ; }
            get { return dGridStepSizeX_MM; }
        }
        [Category("Spatial Properties")]
        [DisplayName("Grid Step Size Y")]
        [Description("Double: granularity of grid cells in y axis [mm].")]
        [DefaultValue(2.0)]
        public double GridStepSizeY
        {
            // Any assigned value is discarded; the y step size follows GridResY and GridBoundsY.
            set { ; }
            get { return dGridStepSizeY_MM; }
        }
        [Category("Spatial Properties")]
        [DisplayName("Grid Step Size Z")]
        [Description("Double: granularity of grid cells in z axis [mm].")]
        [DefaultValue(2.0)]
        public double GridStepSizeZ
        {
            // Any assigned value is discarded; the z step size follows GridResZ and GridBoundsZ.
            set { ; }
            get { return dGridStepSizeZ_MM; }
        }

        /// <summary>
        /// Takes an array of at least two elements, min then max; a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        [Category("Spatial Properties")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Grid Bounds X")]
        [Description("Double Array: grid's x axis lower and upper bound [mm].")]
        public double[] GridBoundsX
        {
            set
            {
                // An inverted pair is collapsed to a single point instead of being swapped. Which
                // value survives depends on whether the stored min still equals value[0].
                if (value[0] > value[1]) // -max .. +min??
                {
                    // find out if min or max were changed.
                    if (dGridMinX_MM == value[0]) // max changed
                    {
                        // The stored min is unchanged, so the max was edited to below the min, and
                        // both bounds take the new max. Example: bounds -1..1 set to {-1, -3}
                        // gives -3..-3.
                        dGridMinX_MM = value[1];
                        dGridMaxX_MM = value[1];
                    }
                    else
                    {
                        // The min was edited to above the max, so both bounds take the new min.
                        // Example: bounds -1..1 set to {5, 1} gives 5..5.
                        dGridMinX_MM = value[0];
                        dGridMaxX_MM = value[0];
                    }
                }
                else
                {
                    dGridMinX_MM = value[0];
                    dGridMaxX_MM = value[1];
                }
                // Recomputed with the current resolution. A collapsed range gives a step of 0, and
                // uGridResX = 0 gives an infinite or NaN step.
                dGridStepSizeX_MM = (dGridMaxX_MM - dGridMinX_MM) / uGridResX;
            }
            get
            {
                // Returns a fresh array on every read, so writing into the returned array leaves
                // the configuration unchanged; the array must be assigned back to take effect.
                double[] dBnds = new double[2];
                dBnds[0] = dGridMinX_MM;
                dBnds[1] = dGridMaxX_MM;
                return dBnds;
            }
        }
        [Category("Spatial Properties")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Grid Bounds Y")]
        [Description("Double Array: grid's y axis lower and upper bound [mm].")]
        public double[] GridBoundsY
        {
            set
            {
                // Same inversion handling as GridBoundsX, applied to the y bounds.
                if (value[0] > value[1]) // -max .. +min??
                {
                    // find out if min or max were changed.
                    if (dGridMinY_MM == value[0]) // max changed
                    {
                        dGridMinY_MM = value[1];
                        dGridMaxY_MM = value[1];
                    }
                    else
                    {
                        dGridMinY_MM = value[0];
                        dGridMaxY_MM = value[0];
                    }
                }
                else
                {
                    dGridMinY_MM = value[0];
                    dGridMaxY_MM = value[1];
                }
                // The y step size is recomputed from the new bounds and the current uGridResY.
                dGridStepSizeY_MM = (dGridMaxY_MM - dGridMinY_MM) / uGridResY;
            }
            get
            {
                // A fresh array on every read, as with GridBoundsX.
                double[] dBnds = new double[2];
                dBnds[0] = dGridMinY_MM;
                dBnds[1] = dGridMaxY_MM;
                return dBnds;
            }
        }
        [Category("Spatial Properties")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Grid Bounds Z")]
        [Description("Double Array: grid's z axis lower and upper bound [mm].")]
        public double[] GridBoundsZ
        {
            set
            {
                // Same inversion handling as GridBoundsX, applied to the z bounds.
                if (value[0] > value[1]) // -max .. +min??
                {
                    // find out if min or max were changed.
                    if (dGridMinZ_MM == value[0]) // max changed
                    {
                        dGridMinZ_MM = value[1];
                        dGridMaxZ_MM = value[1];
                    }
                    else
                    {
                        dGridMinZ_MM = value[0];
                        dGridMaxZ_MM = value[0];
                    }
                }
                else
                {
                    dGridMinZ_MM = value[0];
                    dGridMaxZ_MM = value[1];
                }
                // The z step size is recomputed from the new bounds and the current uGridResZ.
                dGridStepSizeZ_MM = (dGridMaxZ_MM - dGridMinZ_MM) / uGridResZ;
            }
            get
            {
                // A fresh array on every read, as with GridBoundsX.
                double[] dBnds = new double[2];
                dBnds[0] = dGridMinZ_MM;
                dBnds[1] = dGridMaxZ_MM;
                return dBnds;
            }
        }

        /// <summary>
        /// The same two-element contract and inversion collapse as the grid bounds, without a
        /// derived step size. Example: a clamp of -MaxValue..MaxValue set to {0, -10} differs from
        /// the stored min, so both limits become 0.
        /// </summary>
        [Category("Post-Processing")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Velocity Clamp X")]
        [Description("Double Array: clamping range for x-axis velocities [mm/s].")]
        public double[] VelBoundsX
        {
            set
            {
                if (value[0] > value[1]) // -max .. +min??
                {
                    // find out if min or max were changed.
                    if (dVelMinX == value[0]) // max changed
                    {
                        // The min is unchanged, so the max was dropped below it, and both limits
                        // take value[1].
                        dVelMinX = value[1];
                        dVelMaxX = value[1];
                    }
                    else
                    {
                        dVelMinX = value[0];
                        dVelMaxX = value[0];
                    }
                }
                else
                {
                    dVelMinX = value[0];
                    dVelMaxX = value[1];
                }
            }
            get
            {
                // A fresh array on every read, so the clamp changes only when the property is
                // assigned.
                double[] dBnds = new double[2];
                dBnds[0] = dVelMinX;
                dBnds[1] = dVelMaxX;
                return dBnds;
            }
        }
        [Category("Post-Processing")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Velocity Clamp Y")]
        [Description("Double Array: clamping range for y-axis velocities [mm/s].")]
        public double[] VelBoundsY
        {
            set
            {
                // Same inversion handling as VelBoundsX, applied to the y clamp.
                if (value[0] > value[1]) // -max .. +min??
                {
                    // find out if min or max were changed.
                    if (dVelMinY == value[0]) // max changed
                    {
                        dVelMinY = value[1];
                        dVelMaxY = value[1];
                    }
                    else
                    {
                        dVelMinY = value[0];
                        dVelMaxY = value[0];
                    }
                }
                else
                {
                    dVelMinY = value[0];
                    dVelMaxY = value[1];
                }
            }
            get
            {
                // A fresh array on every read, as with VelBoundsX.
                double[] dBnds = new double[2];
                dBnds[0] = dVelMinY;
                dBnds[1] = dVelMaxY;
                return dBnds;
            }
        }
        [Category("Post-Processing")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Velocity Clamp Z")]
        [Description("Double Array: clamping range for z-axis velocities [mm/s].")]
        public double[] VelBoundsZ
        {
            set
            {
                // Same inversion handling as VelBoundsX, applied to the z clamp.
                if (value[0] > value[1]) // -max .. +min??
                {
                    // find out if min or max were changed.
                    if (dVelMinZ == value[0]) // max changed
                    {
                        dVelMinZ = value[1];
                        dVelMaxZ = value[1];
                    }
                    else
                    {
                        dVelMinZ = value[0];
                        dVelMaxZ = value[0];
                    }
                }
                else
                {
                    dVelMinZ = value[0];
                    dVelMaxZ = value[1];
                }
            }
            get
            {
                // A fresh array on every read, as with VelBoundsX.
                double[] dBnds = new double[2];
                dBnds[0] = dVelMinZ;
                dBnds[1] = dVelMaxZ;
                return dBnds;
            }
        }

        /// <summary>
        /// The field is named an exponent but displayed as a smoothing factor; the value is stored
        /// without any range check.
        /// </summary>
        [Category("Computation Parameters")]
        [DisplayName("Smoothing Factor")]
        [Description("Double: Smoothing factor (~standard deviation) for depth noise. Default is cell size in z-axis.")]
        [DefaultValue(1.0)]
        public double DistanceExponent
        {
            set { dDistanceExponent = value; }
            get { return dDistanceExponent; }
        }
        /// <summary>
        /// Per the description, cells with fewer samples than this get a velocity of 0, so raising
        /// it blanks sparse cells.
        /// </summary>
        [Category("Computation Parameters")]
        [DisplayName("Minimum Density")]
        [Description("Unsigned: Minimum number of measures per cell. For less measure samples grid cell's velocity is 0.")]
        [DefaultValue(1)]
        public uint MinGridCellParticles
        {
            set { uMinGridCellParticles = value; }
            get { return uMinGridCellParticles; }
        }
        /// <summary>
        /// Per the description, this selects only what is displayed; file output is always the
        /// grid.
        /// </summary>
        [Category("Computation Parameters")]
        [DisplayName("Visualization Type")]
        [Description("Enum: Type of grid to visualize. Grid positions with velocities or stream lines. Data output to file is always grid.")]
        [DefaultValue(ERxPivGridVisualizationType.GRID)]
        public ERxPivGridVisualizationType VisualizationType
        {
            set { eVisualizationType = value; }
            get { return eVisualizationType; }
        }

        /// <summary>
        /// Example of the stated rule: position 10, velocity 2 and scale 0.5 give a next position
        /// of 11.
        /// </summary>
        [Category("FlowLine Parameters")]
        [DisplayName("Line Step Scale")]
        [Description("Double: Scale for steps in flow-line generation. New position = old position + scale*velocity")]
        [DefaultValue(1.0)]
        public double FlowLineStepScale
        {
            set { dFlowLineStepScale = value; }
            get { return dFlowLineStepScale; }
        }

        [Category("FlowLine Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("FlowLine Count")]
        [Description("Unsigned: number flowlines to generate.")]
        [DefaultValue(4000)]
        public uint NumFlowLines
        {
            // Stored unchecked, so 0 is kept as given.
            set { uNumFlowLines = value; }
            get { return uNumFlowLines; }
        }
        /// <summary>
        /// The minimum and maximum node counts are set independently, and no check keeps the
        /// minimum at or below the maximum.
        /// </summary>
        [Category("FlowLine Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Min. FlowLine Length")]
        [Description("Unsigned: minimum number of nodes in flowlines to generate.")]
        [DefaultValue(20)]
        public uint MinNumFlowLineNodes
        {
            set { uMinNumFlowLineNodes = value; }
            get { return uMinNumFlowLineNodes; }
        }
        /// <summary>
        /// Stored as given, with no comparison against MinNumFlowLineNodes.
        /// </summary>
        [Category("FlowLine Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Max. FlowLine Length")]
        [Description("Unsigned: maximum number of nodes in flowlines to generate.")]
        [DefaultValue(100)]
        public uint MaxNumFlowLineNodes
        {
            set { uMaxNumFlowLineNodes = value; }
            get { return uMaxNumFlowLineNodes; }
        }

        /// <summary>
        /// This and the next three properties are the tracking constraints, which the Set* methods
        /// above also assign; all four take part in CheckGridConfigChanged.
        /// </summary>
        [Category("Data Constraints")]
        [DisplayName("Min. Depth Matches")]
        [Description("Unsigned: minimum number of 2D matches allowed for involved 3D particles. Use 'Auto Set', to adopt value from GUI slider in Position tab!")]
        [DefaultValue(3)]
        public uint MinMatchCount
        {
            set { uMinMatchCount = value; }
            get { return uMinMatchCount; }
        }
        /// <summary>
        /// Per the description, the error is measured in pixels; the value is stored unchecked.
        /// </summary>
        [Category("Data Constraints")]
        [DisplayName("Max. Re-projection Error")]
        [Description("Double: Maximum allowed re-projection error for involved 3D particles in pixel. Use 'Auto Set', to adopt value from GUI slider in Position tab!")]
        [DefaultValue(1.0)]
        public double MaxReprojError
        {
            set { dMaxReprojError = value; }
            get { return dMaxReprojError; }
        }
        /// <summary>
        /// Per the description, the angle is measured in radians; the value is stored unchecked.
        /// </summary>
        [Category("Data Constraints")]
        [DisplayName("Min Baseline-Angle")]
        [Description("Double: Minimum accepted angle between lens baselines in rad. Use 'Auto Set', to adopt value from GUI slider in Position tab!")]
        [DefaultValue(1.0)]
        public double MinBaselineAngle
        {
            set { dMinBaselineAngle = value; }
            get { return dMinBaselineAngle; }
        }

        /// <summary>
        /// 0 leaves the constraint switched off, and it is also the constructor's default.
        /// </summary>
        [Category("Data Constraints")]
        [DisplayName("Max. velocity")]
        [Description("Double: Maximum allowed velocity in [mm/s], 0 to ignore constraint. Use 'Auto Set', to adopt value from GUI slider in Movement tab!")]
        [DefaultValue(0.0)]
        public double MaxVelocity
        {
            set { dMaxVelocity = value; }
            get { return dMaxVelocity; }
        }

        #endregion
    }
}
