/*
 * Holds the settings for building a velocity grid from tracked 3D particles and for drawing flow
 * lines from it, and exposes them as attributed properties that a property grid can show and edit.
 * A new instance starts from the values set in the parameterless constructor; Set or the copy
 * constructor replaces all of them with another instance's values. After that, single values
 * change through the properties or the four Set methods. The step size of each axis is not stored
 * from user input but recomputed from that axis's bounds and cell count whenever either of them
 * changes. CheckGridConfigChanged compares a subset of the fields with another instance and
 * reports whether any of them differ.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace ParticleTrackingGUI
{
public class CRxParticleTrackingGridConfiguration
{

  /// <summary>
  /// The only public field, with no property wrapping it, so a property grid will not list it; Set
  /// copies it but CheckGridConfigChanged does not compare it.
  /// </summary>
  public double dVelocityScale;

  protected double dFlowlineVelocityScale;

  protected double dPointsPerUnitScale;

  protected double dGlowLengthScale;

  /// <summary>
  /// Kept in the range 1 to 8 by the MinGridNeighborCells setter; the constructor and Set assign it
  /// without that clamp.
  /// </summary>
  protected uint uMinGridNeighborCells;

  /// <summary>
  /// Grid extent per axis in millimetres, with a default of -1 to 1 on each axis; the GridBounds
  /// properties read and write these as two-element arrays.
  /// </summary>
  protected double dGridMaxX_MM;

  protected double dGridMinX_MM;

  protected double dGridMaxY_MM;

  protected double dGridMinY_MM;

  protected double dGridMaxZ_MM;

  protected double dGridMinZ_MM;

  /// <summary>
  /// Per-axis velocity clamp range, defaulting to plus and minus CRxConstants.MAX_VELOCITY; only
  /// the VelBounds properties and Set write these.
  /// </summary>
  protected double dVelMaxX;

  protected double dVelMinX;

  protected double dVelMaxY;

  protected double dVelMinY;
  
  protected double dVelMaxZ;

  protected double dVelMinZ;

  /// <summary>
  /// Number of grid cells per axis; each GridRes setter also recomputes the matching step size from
  /// it.
  /// </summary>
  protected uint uGridResX;

  protected uint uGridResY;

  protected uint uGridResZ;

  /// <summary>
  /// Derived cell size: (max - min) / resolution for the axis, recomputed by the GridRes and
  /// GridBounds setters.
  /// </summary>
  protected double dGridStepSizeX_MM;

  protected double dGridStepSizeY_MM;
  
  protected double dGridStepSizeZ_MM;

  protected double dDistanceExponent;

  protected uint uMinGridCellParticles;

  protected double dFlowLineStepScale;

  protected ERxPivGridVisualizationType eVisualizationType;

  protected uint uNumFlowLines;

  protected uint uMinNumFlowLineNodes;
  
  protected uint uMaxNumFlowLineNodes;

  protected uint uMinMatchCount;

  protected double dMaxReprojError;

  protected double dMinBaselineAngle;
  
  protected double dMaxVelocity;

  /// <summary>
  /// Plain setters that store the value unchecked, matching the setters of the MinMatchCount,
  /// MaxReprojError, MinBaselineAngle and MaxVelocity properties.
  /// </summary>
  public void SetMinMatchCount(uint uMinMatchCountIn)
  {
    uMinMatchCount = uMinMatchCountIn;
  }

  public void SetMaxReprojError(double dIn)
  {
    dMaxReprojError = dIn;
  }

  public void SetMinBaselineAngle(double dIn)
  {
    dMinBaselineAngle = dIn;
  }

  public void SetMaxVelocity(double dIn)
  {
    dMaxVelocity = dIn;
  }

  /// <summary>
  /// Builds a copy by delegating to Set, so the new instance shares no state with the source apart
  /// from its field values; a null argument throws when Set reads its fields.
  /// </summary>
  public CRxParticleTrackingGridConfiguration( CRxParticleTrackingGridConfiguration xPTGridConfig )
  {
    this.Set( xPTGridConfig );
  }

  /// <summary>
  /// Defaults are mutually consistent: bounds of -1 to 1 with one cell per axis give a step size of
  /// (1 - (-1)) / 1 = 2.0, the value assigned to each step size field below.
  /// </summary>
  public CRxParticleTrackingGridConfiguration()
  {
    dFlowlineVelocityScale = 1.0;
    dPointsPerUnitScale = 1.0;
    dGlowLengthScale = 1.0;
    uMinGridNeighborCells = 8;
    dGridMaxX_MM = 1.0;
    dGridMinX_MM = -1.0;
    dGridMaxY_MM = 1.0;
    dGridMinY_MM = -1.0;
    dGridMaxZ_MM = 1.0;
    dGridMinZ_MM = -1.0;
    dVelMaxX = CRxConstants.MAX_VELOCITY;
    dVelMinX = -CRxConstants.MAX_VELOCITY;
    dVelMaxY = CRxConstants.MAX_VELOCITY;
    dVelMinY = -CRxConstants.MAX_VELOCITY;
    dVelMaxZ = CRxConstants.MAX_VELOCITY;
    dVelMinZ = -CRxConstants.MAX_VELOCITY; 
    uGridResX = 1;
    uGridResY = 1;
    uGridResZ = 1;
    dGridStepSizeX_MM = 2.0;
    dGridStepSizeY_MM = 2.0;
    dGridStepSizeZ_MM = 2.0;
    dDistanceExponent = 1.0;
    uMinGridCellParticles = 1;
    dFlowLineStepScale = 1.0;
    eVisualizationType = ERxPivGridVisualizationType.GRID;
    uNumFlowLines = 4000;
    uMinNumFlowLineNodes = 20;
    uMaxNumFlowLineNodes = 100;
    uMinMatchCount = 3;
    dMaxReprojError = 1.0;
    dMinBaselineAngle = 1.0;
    // A maximum velocity of 0 is the default.
    dMaxVelocity = 0.0;
    dVelocityScale = 1.0;

  }

  /// <summary>
  /// Copies all 34 fields one by one, including the derived step sizes, so no setter side effects
  /// such as clamping or step recomputation run. Protected fields of the other instance are
  /// reachable because it has the same class.
  /// </summary>
  public void Set( CRxParticleTrackingGridConfiguration xPTGridConfig )
  {
    dFlowlineVelocityScale = xPTGridConfig.dFlowlineVelocityScale;
    dPointsPerUnitScale = xPTGridConfig.dPointsPerUnitScale;
    dGlowLengthScale = xPTGridConfig.dGlowLengthScale;
    uMinGridNeighborCells = xPTGridConfig.uMinGridNeighborCells;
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
    dVelMinZ =  xPTGridConfig.dVelMinZ; 
    uGridResX = xPTGridConfig.uGridResX;
    uGridResY = xPTGridConfig.uGridResY;
    uGridResZ = xPTGridConfig.uGridResZ;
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
    uMinMatchCount = xPTGridConfig.uMinMatchCount;
    dMaxReprojError = xPTGridConfig.dMaxReprojError;
    dMinBaselineAngle = xPTGridConfig.dMinBaselineAngle;
    dMaxVelocity = xPTGridConfig.dMaxVelocity;
    dVelocityScale = xPTGridConfig.dVelocityScale;

  }

  /// <summary>
  /// Returns true when at least one compared field differs from xRop, and false when all match.
  /// Only grid bounds, velocity clamps, resolutions, distance exponent, minimum cell particles and
  /// the four data constraints are compared. Flow line, animation, visualization and step size
  /// fields are not compared.
  /// </summary>
  public bool CheckGridConfigChanged( CRxParticleTrackingGridConfiguration xRop )
  {
    
    // The accumulator starts as a field-equality result and stays true only while every comparison
    // holds. Doubles are compared with ==, so any difference at all, even a rounding one, counts.
    bool bChanged = ( dGridMinX_MM == xRop.dGridMinX_MM );
    bChanged &= ( dGridMaxX_MM == xRop.dGridMaxX_MM );
    bChanged &= ( dGridMinY_MM == xRop.dGridMinY_MM );
    bChanged &= ( dGridMaxY_MM == xRop.dGridMaxY_MM );
    bChanged &= ( dGridMinZ_MM == xRop.dGridMinZ_MM );
    bChanged &= ( dGridMaxZ_MM == xRop.dGridMaxZ_MM );
    bChanged &= ( dVelMaxX == xRop.dVelMaxX );
    bChanged &= ( dVelMinX == xRop.dVelMinX );
    bChanged &= ( dVelMaxY == xRop.dVelMaxY );
    bChanged &= ( dVelMinY == xRop.dVelMinY );
    bChanged &= ( dVelMaxZ == xRop.dVelMaxZ );
    bChanged &= ( dVelMinZ == xRop.dVelMinZ ); 
    bChanged &= ( uGridResX == xRop.uGridResX );
    bChanged &= ( uGridResY == xRop.uGridResY );
    bChanged &= ( uGridResZ == xRop.uGridResZ );
    bChanged &= ( dDistanceExponent == xRop.dDistanceExponent );
    bChanged &= ( uMinGridCellParticles == xRop.uMinGridCellParticles );
    bChanged &= ( uMinMatchCount == xRop.uMinMatchCount );
    bChanged &= ( dMaxReprojError == xRop.dMaxReprojError );
    bChanged &= ( dMinBaselineAngle == xRop.dMinBaselineAngle );
    bChanged &= ( dMaxVelocity == xRop.dMaxVelocity );

    // Negation turns 'all equal' into 'nothing changed' = false, and any mismatch into true.
    return !bChanged;
  }

  //---- FLOW LINE PROPERTIES ---------
  [DefaultValueAttribute( ((double) 1.0)),
    CategoryAttribute("Flowline Animation Parameters"),
    DisplayName("Particle Density Scale"),
    DescriptionAttribute("Double: scale for number of animated particles on flowlines.")]
  public double PointsPerUnitScale {
    get {
      return this.dPointsPerUnitScale;
    }
    set {
      this.dPointsPerUnitScale = value;
    }
  }

  [DefaultValueAttribute( ((double)1.0)),
    CategoryAttribute("Flowline Animation Parameters"),
    DisplayName("Velocity Scale"),
    DescriptionAttribute("Double: scale for velocity of animated particles on flowlines.")]
  public double FlowlineVelocityScale {
    get {
      return this.dFlowlineVelocityScale;
    }
    set {
      this.dFlowlineVelocityScale = value;
    }
  }

  [DefaultValueAttribute( ((double)1.0)),
    CategoryAttribute("Flowline Animation Parameters"),
    DisplayName("Trail Length Scale"),
    DescriptionAttribute("Double: scale for trail length of animated particles on flowlines.")]
  public double GlowLengthScale {
    get {
      return this.dGlowLengthScale;
    }
    set {
      this.dGlowLengthScale = value;
    }
  }

  [DefaultValueAttribute(8),
    CategoryAttribute("Flowline Animation Parameters"),
    DisplayName("Minimum Neighbor Cells"),
    DescriptionAttribute("Unsigned: minimum number of used neighbor cells [1...8] for interpolation of velocities in flowlines.")]
  public uint MinGridNeighborCells {
    get {
      return this.uMinGridNeighborCells;
    }
    set {
      // Clamps the input into 1..8: for example 0 becomes 1, 12 becomes 8, and 5 is stored
      // unchanged.
      this.uMinGridNeighborCells = (value>8)?(8):((value<1)?(1):(value));
    }
  }


  //---- GRID PROPERTIES ---------

  [DefaultValueAttribute( ((double)2.0)),
    CategoryAttribute("Spatial Properties"),
    DisplayName("Grid Step Size Z"),
    DescriptionAttribute("Double: granularity of grid cells in z axis [mm].")]
  public double GridStepSizeZ {
    // Reads the derived step size. Writing to it through the setter leaves the stored step size
    // unchanged; it changes only through GridResZ or GridBoundsZ.
    get {
      return this.dGridStepSizeZ_MM;
    }
    set {
    }
  }

  [DefaultValueAttribute( ((double) 2.0)),
    CategoryAttribute("Spatial Properties"),
    DisplayName("Grid Step Size Y"),
    DescriptionAttribute("Double: granularity of grid cells in y axis [mm].")]
  public double GridStepSizeY {
    get {
      return this.dGridStepSizeY_MM;
    }
    set {
    }
  }

  [DefaultValueAttribute( ((double)2.0)),
    CategoryAttribute("Spatial Properties"),
    DisplayName("Grid Step Size X"),
    DescriptionAttribute("Double: granularity of grid cells in x axis [mm].")]
  public double GridStepSizeX {
    get {
      return this.dGridStepSizeX_MM;
    }
    set {
    }
  }

  /// <summary>
  /// RefreshProperties.All makes a property grid re-read all properties after an edit, so the
  /// derived step size shown for this axis updates too.
  /// </summary>
  [DefaultValueAttribute(1),
    RefreshProperties(RefreshProperties.All),
    CategoryAttribute("Spatial Properties"),
    DisplayName("Grid Cells Z"),
    DescriptionAttribute("Unsigned: number of grid cells in z axis.")]
  public uint GridResZ {
    get {
      return this.uGridResZ;
    }
    set {
      this.uGridResZ = value;
      // Division is done in double because the difference is double. With the default bounds of -1
      // to 1 and value 4, the step is 2 / 4 = 0.5. A value of 0 gives an infinite step, or NaN if
      // the bounds are equal.
      this.dGridStepSizeZ_MM = ( dGridMaxZ_MM - dGridMinZ_MM ) / value;
    }
  }

  [DefaultValueAttribute(1),
    RefreshProperties(RefreshProperties.All),
    CategoryAttribute("Spatial Properties"),
    DisplayName("Grid Cells Y"),
    DescriptionAttribute("Unsigned: number of grid cells in y axis.")]
  public uint GridResY {
    get {
      return this.uGridResY;
    }
    set {
      this.uGridResY = value;
      // Same derivation as for z. For example, bounds of 0 to 10 with 5 cells give a 2.0 mm step.
      this.dGridStepSizeY_MM = ( dGridMaxY_MM - dGridMinY_MM ) / value;
    }
  }

  [DefaultValueAttribute(1),
    RefreshProperties(RefreshProperties.All),
    CategoryAttribute("Spatial Properties"),
    DisplayName("Grid Cells X"),
    DescriptionAttribute("Unsigned: number of grid cells in x axis.")]
  public uint GridResX {
    get {
      return this.uGridResX;
    }
    set {
      this.uGridResX = value;
      // Same derivation as for z. The bounds must be set before the resolution for the step to
      // reflect them, although the GridBoundsX setter also recomputes it.
      this.dGridStepSizeX_MM = ( dGridMaxX_MM - dGridMinX_MM ) / value;
    }
  }

  [ CategoryAttribute("Spatial Properties"),
   RefreshProperties(RefreshProperties.All),
   DisplayName("Grid Bounds Z"),
   DescriptionAttribute("Double Array: grid's z axis lower and upper bound [mm].")]
  public double[] GridBoundsZ {
    get {
      // Returns a fresh array on each read, so changing its elements does not change the
      // configuration; a new array has to be assigned through the setter.
      double[] dBounds = new double[2];
      dBounds[0] = this.dGridMinZ_MM;
      dBounds[1] = this.dGridMaxZ_MM;
      return dBounds;
    }
    set {
      // Only the first two elements are read. An array with fewer than two throws
      // IndexOutOfRangeException before any field changes, and extra elements are ignored.
      double dLower = value[0];
      double dUpper = value[1];
      if (dLower > dUpper) {
        if (dGridMinZ_MM == dLower) {
          dGridMinZ_MM = dUpper;
          dGridMaxZ_MM = value[1];
        } else {
          dGridMinZ_MM = dLower;
          dGridMaxZ_MM = value[0];
        }
      } else {
        // For ordered input such as {-5, 5}, the values are stored as given: min -5, max 5.
        dGridMinZ_MM = dLower;
        dGridMaxZ_MM = value[1];
      }
      // Recomputes the step with the current resolution. For example, bounds {-5, 5} with
      // uGridResZ = 4 give 10 / 4 = 2.5.
      dGridStepSizeZ_MM = ( dGridMaxZ_MM - dGridMinZ_MM ) / uGridResZ;
    }
  }

  [ CategoryAttribute("Spatial Properties"),
    RefreshProperties(RefreshProperties.All),
    DisplayName("Grid Bounds Y"),
    DescriptionAttribute("Double Array: grid's y axis lower and upper bound [mm].")]
  public double[] GridBoundsY {
    get {
      // Fresh copy per read, as with GridBoundsZ.
      double[] dBounds = new double[2];
      dBounds[0] = this.dGridMinY_MM;
      dBounds[1] = this.dGridMaxY_MM;
      return dBounds;
    }
    set {
      double dLower = value[0];
      double dUpper = value[1];
      if (dLower > dUpper) {
        if (dGridMinY_MM == dLower) {
          dGridMinY_MM = dUpper;
          dGridMaxY_MM = value[1];
        } else {
          dGridMinY_MM = dLower;
          dGridMaxY_MM = value[0];
        }
      } else {
        dGridMinY_MM = dLower;
        dGridMaxY_MM = value[1];
      }
      // Recomputes the y step from the new bounds and the current uGridResY.
      dGridStepSizeY_MM = ( dGridMaxY_MM - dGridMinY_MM ) / uGridResY;
    }
  }

  [ CategoryAttribute("Spatial Properties"),
    RefreshProperties(RefreshProperties.All),
    DisplayName("Grid Bounds X"),
    DescriptionAttribute("Double Array: grid's x axis lower and upper bound [mm].")]
  public double[] GridBoundsX {
    get {
      // Fresh copy per read, as with GridBoundsZ.
      double[] dBounds = new double[2];
      dBounds[0] = this.dGridMinX_MM;
      dBounds[1] = this.dGridMaxX_MM;
      return dBounds;
    }
    set {
      double dLower = value[0];
      double dUpper = value[1];
      if (dLower > dUpper) {
        if (dGridMinX_MM == dLower) {
          dGridMinX_MM = dUpper;
          dGridMaxX_MM = value[1];
        } else {
          dGridMinX_MM = dLower;
          dGridMaxX_MM = value[0];
        }
      } else {
        dGridMinX_MM = dLower;
        dGridMaxX_MM = value[1];
      }
      // Recomputes the x step from the new bounds and the current uGridResX.
      dGridStepSizeX_MM = ( dGridMaxX_MM - dGridMinX_MM ) / uGridResX;
    }
  }

  [ CategoryAttribute("Post-Processing"),
    RefreshProperties(RefreshProperties.All),
    DisplayName("Velocity Clamp X"),
    DescriptionAttribute("Double Array: clamping range for x-axis velocities [mm/s].")]
  public double[] VelBoundsX {
    get {
      // Fresh copy per read; edit by assigning a whole new array.
      double[] dBounds = new double[2];
      dBounds[0] = this.dVelMinX;
      dBounds[1] = this.dVelMaxX;
      return dBounds;
    }
    set {
      // Same two-element reading as the grid bounds; unlike those, no derived value is recomputed
      // after the range changes.
      double dLower = value[0];
      double dUpper = value[1];
      if (dLower > dUpper) {
        if (dVelMinX == dLower) {
          dVelMinX = dUpper;
          dVelMaxX = value[1];
        } else {
          dVelMinX = dLower;
          dVelMaxX = value[0];
        }
      } else {
        // Ordered input such as {-100, 100} is stored as given.
        dVelMinX = dLower;
        dVelMaxX = value[1];
      }
    }
  }

  [ CategoryAttribute("Post-Processing"),
    RefreshProperties(RefreshProperties.All),
    DisplayName("Velocity Clamp Y"),
    DescriptionAttribute("Double Array: clamping range for y-axis velocities [mm/s].")]
  public double[] VelBoundsY {
    get {
      double[] dBounds = new double[2];
      dBounds[0] = this.dVelMinY;
      dBounds[1] = this.dVelMaxY;
      return dBounds;
    }
    set {
      // Reads exactly the first two elements; a shorter array throws before either field is
      // written.
      double dLower = value[0];
      double dUpper = value[1];
      if (dLower > dUpper) {
        if (dVelMinY == dLower) {
          dVelMinY = dUpper;
          dVelMaxY = value[1];
        } else {
          dVelMinY = dLower;
          dVelMaxY = value[0];
        }
      } else {
        dVelMinY = dLower;
        dVelMaxY = value[1];
      }
    }
  }

  [ CategoryAttribute("Post-Processing"),
    RefreshProperties(RefreshProperties.All),
    DisplayName("Velocity Clamp Z"),
    DescriptionAttribute("Double Array: clamping range for z-axis velocities [mm/s].")]
  public double[] VelBoundsZ {
    get {
      double[] dBounds = new double[2];
      dBounds[0] = this.dVelMinZ;
      dBounds[1] = this.dVelMaxZ;
      return dBounds;
    }
    set {
      // Same reading as VelBoundsX for the z axis; nothing else depends on this range within this
      // class.
      double dLower = value[0];
      double dUpper = value[1];
      if (dLower > dUpper) {
        if (dVelMinZ == dLower) {
          dVelMinZ = dUpper;
          dVelMaxZ = value[1];
        } else {
          dVelMinZ = dLower;
          dVelMaxZ = value[0];
        }
      } else {
        dVelMinZ = dLower;
        dVelMaxZ = value[1];
      }
    }
  }

  /// <summary>
  /// The display name and description refer to smoothing, while the stored field is
  /// dDistanceExponent. Its default is 1.0, and the value is stored unchecked.
  /// </summary>
  [ CategoryAttribute("Computation Parameters"),
    DefaultValueAttribute( ((double)1.0)),
    DisplayName("Smoothing Factor"),
    DescriptionAttribute("Double: Smoothing factor (~standard deviation) for depth noise. Default is cell size in z-axis.")]
  public double DistanceExponent {
    get {
      return this.dDistanceExponent;
    }
    set {
      this.dDistanceExponent = value;
    }
  }

  /// <summary>
  /// Stored unchecked; 0 is accepted here.
  /// </summary>
  [ CategoryAttribute("Computation Parameters"),
    DefaultValueAttribute(1),
    DisplayName("Minimum Density"),
    DescriptionAttribute("Unsigned: Minimum number of measures per cell. For less measure samples grid cell's velocity is 0.")]
  public uint MinGridCellParticles {
    get {
      return this.uMinGridCellParticles;
    }
    set {
      this.uMinGridCellParticles = value;
    }
  }

  [ CategoryAttribute("Computation Parameters"),
    DefaultValueAttribute( ERxPivGridVisualizationType.GRID ),
    DisplayName("Visualization Type"),
    DescriptionAttribute("Enum: Type of grid to visualize. Grid positions with velocities or stream lines. Data output to file is always grid.")]
  public ERxPivGridVisualizationType VisualizationType {
    get {
      return this.eVisualizationType;
    }
    set {
      // Stored as given. The visualization type is not compared by CheckGridConfigChanged.
      this.eVisualizationType = value;
    }
  }

  [ CategoryAttribute("FlowLine Parameters"),
    DefaultValueAttribute(((double)1.0)),
    DisplayName("Line Step Scale"),
    DescriptionAttribute("Double: Scale for steps in flow-line generation. New position = old position + scale*velocity")]
  public double FlowLineStepScale {
    get {
      return this.dFlowLineStepScale;
    }
    set {
      this.dFlowLineStepScale = value;
    }
  }

  [ CategoryAttribute("FlowLine Parameters"),
    RefreshProperties(RefreshProperties.All),
    DefaultValueAttribute(4000),
    DisplayName("FlowLine Count"),
    DescriptionAttribute("Unsigned: number flowlines to generate.")]
  public uint NumFlowLines {
    get {
      return this.uNumFlowLines;
    }
    set {
      // No check against the node limits or for zero; the value is stored as given.
      this.uNumFlowLines = value;
    }
  }

  [ CategoryAttribute("FlowLine Parameters"),
    DefaultValueAttribute(20),
    RefreshProperties(RefreshProperties.All),
    DisplayName("Min. FlowLine Length"),
    DescriptionAttribute("Unsigned: minimum number of nodes in flowlines to generate.")]
  public uint MinNumFlowLineNodes {
    get {
      return this.uMinNumFlowLineNodes;
    }
    set {
      // Neither node-count setter checks the minimum against the maximum, so the defaults of 20
      // and 100 can be set crossed.
      this.uMinNumFlowLineNodes = value;
    }
  }

  [ CategoryAttribute("FlowLine Parameters"),
    DefaultValueAttribute(100),
    RefreshProperties(RefreshProperties.All),
    DisplayName("Max. FlowLine Length"),
    DescriptionAttribute("Unsigned: maximum number of nodes in flowlines to generate.")]
  public uint MaxNumFlowLineNodes {
    get {
      return this.uMaxNumFlowLineNodes;
    }
    set {
      this.uMaxNumFlowLineNodes = value;
    }
  }

  [ CategoryAttribute("Data Constraints"),
    DefaultValueAttribute(3),
    DisplayName("Min. Depth Matches"),
    DescriptionAttribute("Unsigned: minimum number of 2D matches allowed for involved 3D particles. Use 'Auto Set', to adopt value from GUI slider in Position tab!")]
  public uint MinMatchCount {
    get {
      return this.uMinMatchCount;
    }
    set {
      // This setter and SetMinMatchCount write the same field; both are compared in
      // CheckGridConfigChanged.
      this.uMinMatchCount = value;
    }
  }

  [ CategoryAttribute("Data Constraints"),
    DefaultValueAttribute(((double)1.0)),
    DisplayName("Max. Re-projection Error"),
    DescriptionAttribute("Double: Maximum allowed re-projection error for involved 3D particles in pixel. Use 'Auto Set', to adopt value from GUI slider in Position tab!")]
  public double MaxReprojError {
    get {
      return this.dMaxReprojError;
    }
    set {
      // Shares its field with SetMaxReprojError.
      this.dMaxReprojError = value;
    }
  }

  [ CategoryAttribute("Data Constraints"),
    DefaultValueAttribute(((double)1.0)),
    DisplayName("Min Baseline-Angle"),
    DescriptionAttribute("Double: Minimum accepted angle between lens baselines in rad. Use 'Auto Set', to adopt value from GUI slider in Position tab!")]
  public double MinBaselineAngle {
    get {
      return this.dMinBaselineAngle;
    }
    set {
      // Shares its field with SetMinBaselineAngle.
      this.dMinBaselineAngle = value;
    }
  }

  [ CategoryAttribute("Data Constraints"),
    DefaultValueAttribute(((double)0.0)),
    DisplayName("Max. velocity"),
    DescriptionAttribute("Double: Maximum allowed velocity in [mm/s], 0 to ignore constraint. Use 'Auto Set', to adopt value from GUI slider in Movement tab!")]
  public double MaxVelocity {
    get {
      return this.dMaxVelocity;
    }
    set {
      // Shares its field with SetMaxVelocity. Its default of 0 differs from the 1.0 default of the
      // other data constraints.
      this.dMaxVelocity = value;
    }
  }

} // class CRxParticleTrackingGridConfiguration

} // namespace ParticleTrackingGUI
