/*
 * Holds the settings for turning tracked particle positions into a velocity grid and for drawing
 * that grid as cells or as flowlines, and exposes them as annotated properties for a property
 * browser. The default constructor builds a consistent starting state: a -1..1 mm cube with one
 * cell per axis, an open velocity clamp and loose data constraints. The copy constructor and Set
 * copy every field from another instance. Bound and resolution setters keep each axis step size
 * equal to the bound range divided by the cell count. CheckGridConfigChanged compares only the
 * fields that shape the grid computation and leaves out the animation, flowline and display
 * settings.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace ParticleTrackingGUI
{
    /// <summary>
    /// Plain mutable settings object with no events or locking; every change is a direct field
    /// write, so readers see a new value as soon as a setter returns.
    /// </summary>
    public class CRxParticleTrackingGridConfiguration
    {
        #region F I E L D S
        /// <summary>
        /// The only public field and the only setting with no wrapping property; the constructor
        /// sets it to 1 and Set copies it, but CheckGridConfigChanged does not compare it.
        /// </summary>
        public double dVelocityScale;

        /// <summary>
        /// Flowline animation scales, all 1 by default, with no range checks in their setters; none
        /// of them is part of the change check.
        /// </summary>
        protected double dFlowlineVelocityScale;
        protected double dPointsPerUnitScale;
        protected double dGlowLengthScale;

        /// <summary>
        /// The MinGridNeighborCells setter keeps this in 1..8, but the constructor and Set write it
        /// directly, so a copied value is taken as it is.
        /// </summary>
        protected uint uMinGridNeighborCells;

        /// <summary>
        /// Per-axis grid extent in millimetres; values written through the GridBounds setters
        /// always satisfy min &lt;= max, because an inverted pair is collapsed to one point.
        /// </summary>
        protected double dGridMaxX_MM;      // [mm]
        protected double dGridMinX_MM;      // [mm]
        protected double dGridMaxY_MM;      // [mm]
        protected double dGridMinY_MM;      // [mm]
        protected double dGridMaxZ_MM;      // [mm]
        protected double dGridMinZ_MM;      // [mm]

        /// <summary>
        /// Per-axis velocity clamp; the VelBounds setters keep min &lt;= max with the same collapse
        /// rule as the grid bounds, and nothing here derives another value from them.
        /// </summary>
        protected double dVelMaxX;
        protected double dVelMinX;
        protected double dVelMaxY;
        protected double dVelMinY;
        protected double dVelMaxZ;
        protected double dVelMinZ;

        /// <summary>
        /// Cell counts per axis; each one divides its axis range to give the matching step size.
        /// </summary>
        protected uint uGridResX;
        protected uint uGridResY;
        protected uint uGridResZ;

        /// <summary>
        /// Derived step sizes; after any GridRes or GridBounds assignment each equals (max - min) /
        /// resolution for its axis.
        /// </summary>
        protected double dGridStepSizeX_MM; // [mm]
        protected double dGridStepSizeY_MM; // [mm]
        protected double dGridStepSizeZ_MM; // [mm]

        /// <summary>
        /// Both are part of the change check, so changing either one reports the grid configuration
        /// as changed.
        /// </summary>
        protected double dDistanceExponent;
        protected uint uMinGridCellParticles;

        /// <summary>
        /// Flowline generation settings; nothing checks that the minimum node count stays at or
        /// below the maximum.
        /// </summary>
        protected double dFlowLineStepScale;
        protected ERxPivGridVisualizationType eVisualizationType;
        protected uint uNumFlowLines;
        protected uint uMinNumFlowLineNodes;
        protected uint uMaxNumFlowLineNodes;

        /// <summary>
        /// Data quality constraints, each settable both through a Set method and through a property
        /// with the same effect.
        /// </summary>
        protected uint uMinMatchCount;
        protected double dMaxReprojError;
        protected double dMinBaselineAngle;
        protected double dMinOverallQuality;
        protected double dMaxVelocity;
        #endregion //F I E L D S

        #region C O N S T R U C T O R 
        /// <summary>
        /// Copy constructor; all state comes from Set, so a field added later is copied only if Set
        /// copies it too.
        /// </summary>
        public CRxParticleTrackingGridConfiguration(CRxParticleTrackingGridConfiguration xPTGridConfig)
        {
            // Reading a field of a null argument throws NullReferenceException before any field of
            // this instance is written.
            Set(xPTGridConfig); 
        }

       /// <summary>
       /// Constructor.
       /// </summary>
       public CRxParticleTrackingGridConfiguration()
       {
            // Animation scales start at 1.
            dFlowlineVelocityScale = 1;
            dPointsPerUnitScale    = 1;
            dGlowLengthScale       = 1;

            // Starts at the upper end of the 1..8 range that the property setter enforces.
            uMinGridNeighborCells  = 8;

        // Grid

            dGridMaxX_MM  =  1.0;      // [mm]
            dGridMinX_MM  = -1.0;      // [mm]
            dGridMaxY_MM  =  1.0;      // [mm]
            dGridMinY_MM  = -1.0;      // [mm]
            dGridMaxZ_MM  =  1.0;      // [mm]
            dGridMinZ_MM  = -1.0;      // [mm]

        // User clamping:

            dVelMaxX      = double.MaxValue;
            // The velocity clamp starts symmetric around zero, with both ends at double.MaxValue.
            dVelMinX      = -double.MaxValue;
            dVelMaxY      = double.MaxValue;
            dVelMinY      = -double.MaxValue;
            dVelMaxZ      = double.MaxValue;
            dVelMinZ      = -double.MaxValue;

            // One cell per axis over the -1..1 mm extent set above.
            uGridResX     = 1;
            uGridResY     = 1;
            uGridResZ     = 1;

            // These match the derived rule: (1 - (-1)) / 1 = 2 mm, so the first bounds or
            // resolution change recomputes the same kind of value.
            dGridStepSizeX_MM = 2;  // [mm]
            dGridStepSizeY_MM = 2;  // [mm]
            dGridStepSizeZ_MM = 2;  // [mm]

            dDistanceExponent          = 1;
            uMinGridCellParticles      = 1;


            dFlowLineStepScale         = 1;

            // The default view is the plain grid rather than flowlines.
            eVisualizationType       = ERxPivGridVisualizationType.GRID;
            uNumFlowLines            = 4000;
            uMinNumFlowLineNodes     = 20;
            uMaxNumFlowLineNodes     = 100;

            //constraints:

            uMinMatchCount = 3;
            // Defaults for the reprojection error limit and the baseline angle limit, both 1.0.
            dMaxReprojError = 1.0;

            dMinBaselineAngle = 1.0;
            dMinOverallQuality = 0;//quality[0..1]
        
            // A maximum velocity of 0 is the default here.
            dMaxVelocity = 0;
            // Neutral scale of 1 for the public velocity scale field.
            dVelocityScale = 1;
        }
        #endregion //C O N S T R U C T O R 

        /// <summary>
        /// Same plain assignment as the MinMatchCount property setter, with no range check.
        /// </summary>
        public void SetMinMatchCount (uint uMinMatchCountIn)
        {
            uMinMatchCount = uMinMatchCountIn;
        }

        /// <summary>
        /// Same plain assignment as the MaxReprojError property setter.
        /// </summary>
        public void SetMaxReprojError (double dIn)
        {
            dMaxReprojError = dIn;
        }

        /// <summary>
        /// Same plain assignment as the MinBaselineAngle property setter.
        /// </summary>
        public void SetMinBaselineAngle(double dIn)
        {
            dMinBaselineAngle = dIn;
        }

        /// <summary>
        /// Any double is accepted here, even outside the 0..1 range noted in the constructor.
        /// </summary>
        public void SetMinOverallQuality(double dIn)
        {
            dMinOverallQuality = dIn;
        }
        /// <summary>
        /// Same plain assignment as the MaxVelocity property setter.
        /// </summary>
        public void SetMaxVelocity(double dIn)
        {
            dMaxVelocity = dIn;
        }

        /// <summary>
        /// Copies every field, derived step sizes included, straight from the source, so no
        /// clamping or recomputation runs and the copy matches the source exactly; a null source
        /// throws NullReferenceException partway through with no prior writes.
        /// </summary>
        public void Set(CRxParticleTrackingGridConfiguration xPTGridConfig)
        {
            this.dFlowlineVelocityScale  = xPTGridConfig.dFlowlineVelocityScale;
            this.dPointsPerUnitScale     = xPTGridConfig.dPointsPerUnitScale;
            this.dGlowLengthScale        = xPTGridConfig.dGlowLengthScale;

            this.uMinGridNeighborCells   = xPTGridConfig.uMinGridNeighborCells;

            // Bounds are copied as stored values rather than through GridBoundsX/Y/Z, so the
            // reordering rule in those setters does not run here.
            this.dGridMinX_MM            = xPTGridConfig.dGridMinX_MM;
            this.dGridMaxX_MM            = xPTGridConfig.dGridMaxX_MM;
            this.dGridMinY_MM            = xPTGridConfig.dGridMinY_MM;
            this.dGridMaxY_MM            = xPTGridConfig.dGridMaxY_MM;
            this.dGridMinZ_MM            = xPTGridConfig.dGridMinZ_MM;
            this.dGridMaxZ_MM            = xPTGridConfig.dGridMaxZ_MM;

            this.dVelMaxX                = xPTGridConfig.dVelMaxX;
            this.dVelMinX                = xPTGridConfig.dVelMinX;
            this.dVelMaxY                = xPTGridConfig.dVelMaxY;
            this.dVelMinY                = xPTGridConfig.dVelMinY;
            this.dVelMaxZ                = xPTGridConfig.dVelMaxZ;
            this.dVelMinZ                = xPTGridConfig.dVelMinZ;

            this.uGridResX               = xPTGridConfig.uGridResX;
            this.uGridResY               = xPTGridConfig.uGridResY;
            this.uGridResZ               = xPTGridConfig.uGridResZ;

            // The step sizes are copied and not recomputed, so they stay in line with the copied
            // bounds and resolution only if they were in line in the source.
            this.dGridStepSizeX_MM       = xPTGridConfig.dGridStepSizeX_MM;
            this.dGridStepSizeY_MM       = xPTGridConfig.dGridStepSizeY_MM;
            this.dGridStepSizeZ_MM       = xPTGridConfig.dGridStepSizeZ_MM;

            this.dDistanceExponent       = xPTGridConfig.dDistanceExponent;
            this.uMinGridCellParticles   = xPTGridConfig.uMinGridCellParticles;

            this.dFlowLineStepScale      = xPTGridConfig.dFlowLineStepScale;
            this.eVisualizationType      = xPTGridConfig.eVisualizationType;
            this.uNumFlowLines           = xPTGridConfig.uNumFlowLines;
            this.uMinNumFlowLineNodes    = xPTGridConfig.uMinNumFlowLineNodes;
            this.uMaxNumFlowLineNodes    = xPTGridConfig.uMaxNumFlowLineNodes;

            this.uMinMatchCount          = xPTGridConfig.uMinMatchCount;
            this.dMaxReprojError         = xPTGridConfig.dMaxReprojError;
            this.dMinBaselineAngle       = xPTGridConfig.dMinBaselineAngle;
            this.dMinOverallQuality      = xPTGridConfig.dMinOverallQuality;
            this.dMaxVelocity            = xPTGridConfig.dMaxVelocity;
            // Copied even though CheckGridConfigChanged ignores it.
            this.dVelocityScale          = xPTGridConfig.dVelocityScale;
        }

        /// <summary>
        /// Returns true when any grid-shaping field differs from xRop: bounds, velocity clamp,
        /// resolution, distance exponent, minimum cell particles and the five data constraints.
        /// Step sizes are left out because they follow from bounds and resolution, and animation,
        /// flowline, neighbor-cell, visualization and velocity-scale settings are left out as well.
        /// </summary>
        public bool CheckGridConfigChanged(CRxParticleTrackingGridConfiguration xRop)
        {
             // Uses exact == on doubles, so any bit-level difference counts as a change, and a NaN
             // in any compared double makes the result true even against an identical copy.
             return !(
                this.dGridMinX_MM            == xRop.dGridMinX_MM           &&
                this.dGridMaxX_MM            == xRop.dGridMaxX_MM           &&
                this.dGridMinY_MM            == xRop.dGridMinY_MM           &&
                this.dGridMaxY_MM            == xRop.dGridMaxY_MM           &&
                this.dGridMinZ_MM            == xRop.dGridMinZ_MM           &&
                this.dGridMaxZ_MM            == xRop.dGridMaxZ_MM           &&
                this.dVelMaxX                == xRop.dVelMaxX               &&
                this.dVelMinX                == xRop.dVelMinX               &&
                this.dVelMaxY                == xRop.dVelMaxY               &&
                this.dVelMinY                == xRop.dVelMinY               &&
                this.dVelMaxZ                == xRop.dVelMaxZ               &&
                this.dVelMinZ                == xRop.dVelMinZ               &&
                     
                this.uGridResX               == xRop.uGridResX              &&
                this.uGridResY               == xRop.uGridResY              &&
                this.uGridResZ               == xRop.uGridResZ              &&

                this.dDistanceExponent       == xRop.dDistanceExponent      &&
                this.uMinGridCellParticles   == xRop.uMinGridCellParticles  &&

                this.uMinMatchCount          == xRop.uMinMatchCount         &&
                this.dMaxReprojError         == xRop.dMaxReprojError        &&
                this.dMinBaselineAngle       == xRop.dMinBaselineAngle      &&
                this.dMinOverallQuality      == xRop.dMinOverallQuality     &&
                this.dMaxVelocity            == xRop.dMaxVelocity
                );
        }

        #region P R O P E R T I E S 

        /// <summary>
        /// The ComponentModel attributes supply the browser category, label, help text and default;
        /// the DefaultValue lets a property browser mark changed values and offer a reset to 1.0.
        /// </summary>
        [CategoryAttribute("Flowline Animation Parameters"), DescriptionAttribute("Double: scale for number of animated particles on flowlines."),DefaultValue(1.0),DisplayName("Particle Density Scale")]
        public double PointsPerUnitScale
        {
            get { return dPointsPerUnitScale; }
            set
            {
                dPointsPerUnitScale = value;
            }
        } 

        /// <summary>
        /// Stored as given; negative or zero scales are not rejected.
        /// </summary>
        [CategoryAttribute("Flowline Animation Parameters"), DescriptionAttribute("Double: scale for velocity of animated particles on flowlines."), DefaultValue(1.0),DisplayName("Velocity Scale")]
        public double FlowlineVelocityScale
        {
            get { return dFlowlineVelocityScale; }
            set
            {
                dFlowlineVelocityScale = value;
            }
        } 

        /// <summary>
        /// Stored as given, with the same lack of checks as the other animation scales.
        /// </summary>
        [CategoryAttribute("Flowline Animation Parameters"), DescriptionAttribute("Double: scale for trail length of animated particles on flowlines."), DefaultValue(1.0),DisplayName("Trail Length Scale")]
        public double GlowLengthScale
        {
            get { return dGlowLengthScale; }
            set
            {
                dGlowLengthScale = value;
            }
        } 


        /// <summary>
        /// Clamps instead of rejecting input; unlike the other properties, this one holds a range
        /// invariant in its setter.
        /// </summary>
        [CategoryAttribute("Flowline Animation Parameters"), DescriptionAttribute("Unsigned: minimum number of used neighbor cells [1...8] for interpolation of velocities in flowlines."), DefaultValue(8),DisplayName("Minimum Neighbor Cells")]
        public uint MinGridNeighborCells
        {
            get { return uMinGridNeighborCells; }
            set
            {
                // Example: assigning 12 stores 8, assigning 0 stores 1, and assigning 5 stores 5
                // unchanged.
                if (value > 8)
                    uMinGridNeighborCells = 8;
                else
                    uMinGridNeighborCells = (value < 1) ? 1 : value;
            }
        } // MinGridNeighborCells
     
        /// <summary>
        /// Read-only in effect: the getter returns the derived step, and the empty setter drops
        /// whatever is assigned, so the step changes only through GridResZ, GridBoundsZ or Set.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Double: granularity of grid cells in z axis [mm]."), DefaultValue(2.0),DisplayName("Grid Step Size Z")]
        public double GridStepSizeZ
        {
            get { return dGridStepSizeZ_MM; }
            set
            {
            }
        }
        /// <summary>
        /// Same as GridStepSizeZ for the y axis: assigned values are dropped.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Double: granularity of grid cells in y axis [mm]."), DefaultValue(2.0),DisplayName("Grid Step Size Y")]
        public double GridStepSizeY
        {
            get { return dGridStepSizeY_MM; }
            set
            {
            }
        }
        /// <summary>
        /// Same as GridStepSizeZ for the x axis: assigned values are dropped.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Double: granularity of grid cells in x axis [mm]."), DefaultValue(2.0),DisplayName("Grid Step Size X")]
        public double GridStepSizeX
        {
            get { return dGridStepSizeX_MM; }
            set
            {
            }
        }

        /// <summary>
        /// RefreshProperties.All asks a property browser to re-read all properties after a change,
        /// so the recomputed step size shows up next to the new cell count.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Unsigned: number of grid cells in z axis."), DefaultValue(1),DisplayName("Grid Cells Z"), RefreshProperties(RefreshProperties.All)]
        public uint GridResZ
        {
            get { return uGridResZ; }
            set
            {
                uGridResZ = value;
                // The uint is widened to double before dividing; example: bounds -1..1 with 4
                // cells gives 2 / 4 = 0.5 mm. A value of 0 gives positive infinity, or NaN when
                // the bounds coincide, with no exception.
                dGridStepSizeZ_MM = (dGridMaxZ_MM - dGridMinZ_MM)/value;
            }
        }

        /// <summary>
        /// Same derivation as GridResZ for the y axis.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Unsigned: number of grid cells in y axis."), DefaultValue(1),DisplayName("Grid Cells Y"), RefreshProperties(RefreshProperties.All)]
        public uint GridResY
        {
            get { return uGridResY; }
            set
            {
                uGridResY = value;
                // Example: bounds -1..1 with 8 cells gives a 0.25 mm step.
                dGridStepSizeY_MM = (dGridMaxY_MM - dGridMinY_MM)/value;
            }
        }

        /// <summary>
        /// Same derivation as GridResZ for the x axis.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Unsigned: number of grid cells in x axis."), DefaultValue(1),DisplayName("Grid Cells X"), RefreshProperties(RefreshProperties.All)]
        public uint GridResX
        {
            get { return uGridResX; }
            set
            {
                uGridResX = value;
                // Uses the bounds as stored now, so setting bounds first and resolution second, or
                // the other way round, ends with the same step.
                dGridStepSizeX_MM = (dGridMaxX_MM - dGridMinX_MM)/value;
            }
        }

        /// <summary>
        /// The getter returns a new two-element array [min, max] on each read, so changing an
        /// element of that array does not change the grid; a whole array has to be assigned back.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Double Array: grid's z axis lower and upper bound [mm]."), RefreshProperties(RefreshProperties.All),DisplayName("Grid Bounds Z")]
        public double[] GridBoundsZ
        {
            get
            {
                double[] pd = new double[2];
                pd[0] = dGridMinZ_MM;
                pd[1] = dGridMaxZ_MM;

                return pd;
            }
            set
            {
                // An inverted pair collapses to a single point. When the stored min equals
                // value[0], the upper entry wins; otherwise the lower entry does. Example: stored
                // -1..1, assigning [-1, -3] gives -3..-3; assigning [5, 1] gives 5..5. A null
                // array or one shorter than two entries throws before any field is written.
                if (value[0] > value[1])
                {
                    if (dGridMinZ_MM == value[0])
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
                    // An ordered or equal pair is stored as given; equal ends give a zero-width
                    // axis.
                    dGridMinZ_MM = value[0];
                    dGridMaxZ_MM = value[1];
                }

                // Recomputed with the current cell count, so the count is kept and the step
                // follows the new range; a collapsed axis gives a step of 0.
                dGridStepSizeZ_MM = (dGridMaxZ_MM - dGridMinZ_MM)/uGridResZ;
            }
        }

        /// <summary>
        /// Same copy-out getter and reorder rule as GridBoundsZ, for the y axis.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Double Array: grid's y axis lower and upper bound [mm]."), RefreshProperties(RefreshProperties.All),DisplayName("Grid Bounds Y")]
        public double[] GridBoundsY
        {
            get
            {
                double[] pd = new double[2];
                pd[0] = dGridMinY_MM;
                pd[1] = dGridMaxY_MM;

                return pd;
            }
            set
            {
                // Example: stored -1..1, assigning [-1, -2] gives -2..-2 because the stored min
                // matches value[0].
                if (value[0] > value[1])
                {
                    if (dGridMinY_MM == value[0])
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

                // Keeps the y step consistent with the new range and the existing cell count.
                dGridStepSizeY_MM = (dGridMaxY_MM - dGridMinY_MM)/uGridResY;
            }
        }

        /// <summary>
        /// Same copy-out getter and reorder rule as GridBoundsZ, for the x axis.
        /// </summary>
        [CategoryAttribute("Spatial Properties"), DescriptionAttribute("Double Array: grid's x axis lower and upper bound [mm]."), RefreshProperties(RefreshProperties.All),DisplayName("Grid Bounds X")]
        public double[] GridBoundsX
        {
            get
            {
                double[] pd = new double[2];
                pd[0] = dGridMinX_MM;
                pd[1] = dGridMaxX_MM;

                return pd;
            }
            set
            {
                // Example: stored -1..1, assigning [3, 2] gives 3..3 because the stored min does
                // not match value[0].
                if (value[0] > value[1])
                {
                    if (dGridMinX_MM == value[0])
                    {
                        dGridMinX_MM = value[1];
                        dGridMaxX_MM = value[1];
                    }
                    else
                    {
                        dGridMinX_MM = value[0];
                        dGridMaxX_MM = value[0];
                    }
                }
                else
                {
                    dGridMinX_MM = value[0];
                    dGridMaxX_MM = value[1];
                }

                // Example: new bounds 0..10 with 5 cells gives a 2 mm step.
                dGridStepSizeX_MM = (dGridMaxX_MM - dGridMinX_MM)/uGridResX;
            }
        }
     
        /// <summary>
        /// Uses the reorder rule from the grid bounds setters but derives nothing from the clamp;
        /// the getter still hands out a fresh array on each read.
        /// </summary>
        [CategoryAttribute("Post-Processing"), DescriptionAttribute("Double Array: clamping range for x-axis velocities [mm/s]."), RefreshProperties(RefreshProperties.All),DisplayName("Velocity Clamp X")]
        public double[] VelBoundsX
        {
            get
            {
                double[] pd = new double[2];
                pd[0] = dVelMinX;
                pd[1] = dVelMaxX;

                return pd;
            }
            set
            {
                // Example: stored -MaxValue..MaxValue, assigning [100, 50] gives 100..100 since
                // the stored min does not match value[0]; assigning [-MaxValue, -5e308] is not
                // possible as a double, so the open clamp is usually narrowed from one end at a
                // time.
                if (value[0] > value[1])
                {
                    if (dVelMinX == value[0])
                    {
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
                    // An ordered pair is stored as given, with no limit on its width.
                    dVelMinX = value[0];
                    dVelMaxX = value[1];
                }
            }
        }

        /// <summary>
        /// Same behaviour as VelBoundsX for the y axis.
        /// </summary>
        [CategoryAttribute("Post-Processing"),DescriptionAttribute("Double Array: clamping range for y-axis velocities [mm/s]."), RefreshProperties(RefreshProperties.All),DisplayName("Velocity Clamp Y")]
        public double[] VelBoundsY
        {
            get
            {
                double[] pd = new double[2];
                pd[0] = dVelMinY;
                pd[1] = dVelMaxY;

                return pd;
            }
            set
            {
                // Inverted pairs collapse as in VelBoundsX; equal ends pin the y velocity clamp to
                // one value.
                if (value[0] > value[1])
                {
                    if (dVelMinY == value[0])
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
        }
        /// <summary>
        /// Same behaviour as VelBoundsX for the z axis.
        /// </summary>
        [CategoryAttribute("Post-Processing"), DescriptionAttribute("Double Array: clamping range for z-axis velocities [mm/s]."), RefreshProperties(RefreshProperties.All),DisplayName("Velocity Clamp Z")]
        public double[] VelBoundsZ
        {
            get
            {
                double[] pd = new double[2];
                pd[0] = dVelMinZ;
                pd[1] = dVelMaxZ;

                return pd;
            }
            set
            {
                // Inverted pairs collapse as in VelBoundsX; a null or short array throws before
                // any write.
                if (value[0] > value[1])
                {
                    if (dVelMinZ == value[0])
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
        }

        /// <summary>
        /// Stored as given, with no range check; it takes part in the change check.
        /// </summary>
        [CategoryAttribute("Computation Parameters"), DescriptionAttribute("Double: Smoothing factor (~standard deviation) for depth noise. Default is cell size in z-axis."), DefaultValue(1.0),DisplayName("Smoothing Factor")]
        public double DistanceExponent
        {
            get { return dDistanceExponent; }
            set
            {
                dDistanceExponent = value;
            }
        } 

        /// <summary>
        /// Any value, 0 included, is stored; it takes part in the change check.
        /// </summary>
        [CategoryAttribute("Computation Parameters"), DescriptionAttribute("Unsigned: Minimum number of measures per cell. For less measure samples grid cell's velocity is 0."), DefaultValue(1),DisplayName("Minimum Density")]
        public uint MinGridCellParticles
        {
            get { return uMinGridCellParticles; }
            set
            {
                uMinGridCellParticles = value;
            }
        } 

        /// <summary>
        /// Not part of the change check, so switching the view alone does not report a grid change.
        /// </summary>
        [CategoryAttribute("Computation Parameters"), DescriptionAttribute("Enum: Type of grid to visualize. Grid positions with velocities or stream lines. Data output to file is always grid."), DefaultValue(ERxPivGridVisualizationType.GRID),DisplayName("Visualization Type")]
        public ERxPivGridVisualizationType VisualizationType
        {
            get { return eVisualizationType; }
            set
            {
                eVisualizationType = value;
            }
        } 

        /// <summary>
        /// Stored without checks; a zero or negative scale is accepted.
        /// </summary>
        [CategoryAttribute("FlowLine Parameters"), DescriptionAttribute("Double: Scale for steps in flow-line generation. New position = old position + scale*velocity"), DefaultValue(1.0),DisplayName("Line Step Scale")]
        public double FlowLineStepScale
        {
            get { return dFlowLineStepScale; }
            set
            {
                dFlowLineStepScale = value;
            }
        } 

        /// <summary>
        /// Any count, 0 included, is accepted; flowline settings are left out of the change check.
        /// </summary>
        [CategoryAttribute("FlowLine Parameters"), DescriptionAttribute("Unsigned: number flowlines to generate."), DefaultValue(4000),DisplayName("FlowLine Count"), RefreshProperties(RefreshProperties.All)]
        public uint NumFlowLines
        {
            get { return uNumFlowLines; }
            set
            {
                uNumFlowLines = value;
            }
        } 

        /// <summary>
        /// Not checked against MaxNumFlowLineNodes, so a minimum above the maximum can be stored.
        /// </summary>
        [CategoryAttribute("FlowLine Parameters"), DescriptionAttribute("Unsigned: minimum number of nodes in flowlines to generate."), DefaultValue(20),DisplayName("Min. FlowLine Length"), RefreshProperties(RefreshProperties.All)]
        public uint MinNumFlowLineNodes
        {
            get { return uMinNumFlowLineNodes; }
            set
            {
                uMinNumFlowLineNodes = value;
            }
        } 

        /// <summary>
        /// Not checked against MinNumFlowLineNodes.
        /// </summary>
        [CategoryAttribute("FlowLine Parameters"), DescriptionAttribute("Unsigned: maximum number of nodes in flowlines to generate."), DefaultValue(100),DisplayName("Max. FlowLine Length"), RefreshProperties(RefreshProperties.All)]
        public uint MaxNumFlowLineNodes
        {
            get { return uMaxNumFlowLineNodes; }
            set
            {
                uMaxNumFlowLineNodes = value;
            }
        }

        //constraints:

        [CategoryAttribute("Data Constraints"), DescriptionAttribute("Unsigned: minimum number of 2D matches allowed for involved 3D particles. Use 'Auto Set', to adopt value from GUI slider in Position tab!"), DefaultValue(3),DisplayName("Min. Depth Matches")]
        public uint MinMatchCount
        {
            // Shares its field with SetMinMatchCount; both paths write it unchecked, and it is
            // part of the change check.
            get { return uMinMatchCount; }
            set
            {
                uMinMatchCount = value;
            }
        }

        [CategoryAttribute("Data Constraints"), DescriptionAttribute("Double: Maximum allowed re-projection error for involved 3D particles in pixel. Use 'Auto Set', to adopt value from GUI slider in Position tab!"), DefaultValue(1.0),DisplayName("Max. Re-projection Error")]
        public double MaxReprojError
        {
            // Shares its field with SetMaxReprojError and takes any double.
            get { return dMaxReprojError; }
            set
            {
                dMaxReprojError = value;
            }
        }

        [CategoryAttribute("Data Constraints"), DescriptionAttribute("Double: Minimum accepted angle between lens baselines in rad. Use 'Auto Set', to adopt value from GUI slider in Position tab!"), DefaultValue(1.0),DisplayName("Min Baseline-Angle")]
        public double MinBaselineAngle
        {
            // Shares its field with SetMinBaselineAngle and takes any double.
            get { return dMinBaselineAngle; }
            set
            {
                dMinBaselineAngle = value;
            }
        }

        [CategoryAttribute("Data Constraints"), DescriptionAttribute("Double: Minimum accepted overall quality of involved 3D particles. Range [0..1], i.e. [un-constraint ... perfect]!"), DefaultValue(0.0),DisplayName("Min Overall-Quality")]
        public double MinOverallQuality
        {
            // The setter does not enforce the 0..1 range given in the description.
            get { return dMinOverallQuality; }
            set
            {
                dMinOverallQuality = value;
            }
        }

        [CategoryAttribute("Data Constraints"), DescriptionAttribute("Double: Maximum allowed velocity in [mm/s], 0 to ignore constraint. Use 'Auto Set', to adopt value from GUI slider in Movement tab!"), DefaultValue(0.0),DisplayName("Max. velocity")]
        public double MaxVelocity
        {
            // Shares its field with SetMaxVelocity; negative values are accepted, and the default
            // is 0.
            get { return dMaxVelocity; }
            set
            {
                dMaxVelocity = value;
            }
        }
        #endregion //P R O P E R T I E S 
                
   } // class CRxParticleTrackingGridConfiguration

} // namespace ParticleTrackingGUI
