/*
 * Wraps a native SRxPIVconfigGUInterface block holding the particle-tracking settings and shows
 * its fields in a property grid, one property per field, grouped by Category. Each instance
 * allocates its own block with Marshal.AllocHGlobal and hands out the raw pointer through
 * GetConfig, so native code works on the same memory the grid edits. Set and the copy constructor
 * copy the whole struct by value, together with the managed InvertImage flag. Getters read the
 * block directly and setters write it, mostly without checks; only the focal settings depend on
 * ManualCalibration.
 */
using System;
using System.ComponentModel;

// Runtime Marshalling libraries:
using System.Runtime.InteropServices;

using RxFlow.Algo;


namespace ParticleTrackingGUI
{
	public unsafe class CRxParticleTrackingConfiguration
	{
		/// <summary>
		/// Allocated once in the constructor and never reassigned, so Set copies into it rather
		/// than swapping pointers, and earlier GetConfig results stay valid.
		/// </summary>
		private SRxPIVconfigGUInterface* m_pxPivGuiConfig;
		/// <summary>
		/// The one setting kept outside the native block, so it is not part of what GetConfig
		/// exposes.
		/// </summary>
		private bool m_bInvertImage;

		/// <summary>
		/// The three enums are converted to and from the native enum types by plain casts, so each
		/// member must keep the number of its native counterpart.
		/// </summary>
		public enum ERxPivCameraType : int
		{
			NOTYPE = 0,
			R5 = 1,
			R11 = 2,
			R29 = 3,
		}

		public enum ERxPivParticleDensity : int
		{
			MEDIUM = 0,
			LOW = 1,
			HIGH = 2,
		}

		public enum ERxPivTimeMatchType : int
		{
			VISUAL = 0,
			DISTANCE = 1,
		}



		/// <summary>
		/// A new table owns its native block, filled with the values of the DefaultValue
		/// attributes, so that a fresh table shows no bold value in the property grid.
		/// </summary>
		public CRxParticleTrackingConfiguration()
		{
			// AllocHGlobal returns uninitialized memory, so the block is zeroed first; every field
			// not set below, such as density, noise_bri_mean, m_bPivMode and m_eCameraType, stays
			// zero or false, which matches their DefaultValue attributes.
			this.m_pxPivGuiConfig = (SRxPIVconfigGUInterface*)Marshal.AllocHGlobal(sizeof(SRxPIVconfigGUInterface));
			*this.m_pxPivGuiConfig = default(SRxPIVconfigGUInterface);
			SRxPIVconfigGUInterface* c = this.m_pxPivGuiConfig;
			c->calibration_manual = true;
			c->foc_dist = 100.0;
			c->foc_plane = 500.0;
			// -1 in all four corner fields means the full image is used as the bounding box.
			c->i_upleft_c = c->i_upleft_r = c->i_lowrite_c = c->i_lowrite_r = -1;
			c->time_match = eRxPivTimeMatchType_t.DISTANCE;
			c->min_part_r = 0.25;
			c->max_part_r = 3.0;
			c->min_part_bri = 30.0;
			c->max_block_part = 10;
			c->num_proc = 4;
			// Lens types 2 and 3 are switched on; element 0, which is lens type 1, stays false
			// from the zeroing.
			c->use_rayleighs[1] = true;
			c->use_rayleighs[2] = true;
			c->max_dist_to_epi_line = 0.75;
			c->b_evaluate = true;
			c->start_frame_first_img = 1;
			c->stop_frame_last_img = 2;
			c->deltaTime = 1.0;
		}



		/// <summary>
		/// this() first allocates a fresh block, so the struct copy below lands in memory owned by
		/// this instance, and the two instances never share native storage.
		/// </summary>
		public CRxParticleTrackingConfiguration(CRxParticleTrackingConfiguration xPTConfig)
			: this()
		{
			// Copy contents of config tables
			*this.m_pxPivGuiConfig = *xPTConfig.m_pxPivGuiConfig;
			// Copy auxiliary managed variables
			this.m_bInvertImage = xPTConfig.m_bInvertImage;
		}



		/// <summary>
		/// Overwrites this block in place by value; pointers obtained from GetConfig keep pointing
		/// at it and see the new values.
		/// </summary>
		public void Set(CRxParticleTrackingConfiguration xPTConfig)
		{
			// Copy contents of config tables
			*this.m_pxPivGuiConfig = *xPTConfig.m_pxPivGuiConfig;
			// Copy auxiliary managed variables
			this.m_bInvertImage = xPTConfig.m_bInvertImage;
		}



		/// <summary>
		/// Returns the live block, not a copy, so native code and the property grid read and write
		/// the same values.
		/// </summary>
		public SRxPIVconfigGUInterface* GetConfig()
		{
			return this.m_pxPivGuiConfig;
		}



		[Description("Flag: Use given Focal settings? - Else calibration is loaded from ray-sequence.")]
		[Category("Camera Calibration")]
		[DefaultValue(true)]
		[DisplayName("Manual Calibration")]
		public bool ManualCalibration
		{
			get
			{
				return this.m_pxPivGuiConfig->calibration_manual;
			}
			set
			{
				// Only a switch from on to off resets anything: focal length goes to 100, focus
				// distance to 500 and the camera type to NOTYPE. Turning the flag on, or setting
				// it off while it is already off, just stores the flag.
				if (!value)
				{
					if (m_pxPivGuiConfig->calibration_manual)
					{
						// Switch back to default values
						m_pxPivGuiConfig->foc_dist = 100;
						if (!m_pxPivGuiConfig->calibration_manual)
						{
							System.Windows.Forms.MessageBox.Show("Please activate \"Manual Calibration\" to override ray-sequence calibration.");
						}
						else
						{
							m_pxPivGuiConfig->foc_plane = 500;
						}
						// Position of cameras may be calibrated - reset
						m_pxPivGuiConfig->m_eCameraType = eRxPivCameraType_t.NOTYPE;
					}
				}
				// The flag is written last, so the checks above still see the previous value.
				this.m_pxPivGuiConfig->calibration_manual = value;
			}
		}



		[Description("Double: focal length of main lens in [mm].")]
		[DisplayName("Focal length")]
		[Category("Camera Calibration")]
		[DefaultValue(100.0)]
		public double FocalLengthMM
		{
			get
			{
				return this.m_pxPivGuiConfig->foc_dist;
			}
			set
			{
				// With manual calibration off, the new value is dropped and a message box is shown
				// instead.
				if (!this.m_pxPivGuiConfig->calibration_manual)
				{
					System.Windows.Forms.MessageBox.Show("Please activate \"Manual Calibration\" to override ray-sequence calibration.");
				}
				else
				{
					this.m_pxPivGuiConfig->foc_dist = value;
				}
			}
		}



		[Description("Double: Focus distance from camera sensor to plane of focus.")]
		[Category("Camera Calibration")]
		[DefaultValue(500.0)]
		[DisplayName("Focus distance")]
		public double FocalDistanceMM
		{
			get
			{
				return this.m_pxPivGuiConfig->foc_plane;
			}
			set
			{
				// Same guard as FocalLengthMM: edits are ignored while manual calibration is off.
				if (!this.m_pxPivGuiConfig->calibration_manual)
				{
					System.Windows.Forms.MessageBox.Show("Please activate \"Manual Calibration\" to override ray-sequence calibration.");
				}
				else
				{
					this.m_pxPivGuiConfig->foc_plane = value;
				}
			}
		}



		[Category("Camera Calibration")]
		[DefaultValue(0)]
		[DisplayName("Camera Type")]
		[Description("Type of camera that is used.")]
		public ERxPivCameraType CameraType
		{
			get
			{
				// No range check, so any number held in the native field passes through the cast
				// unchanged.
				return (ERxPivCameraType)this.m_pxPivGuiConfig->m_eCameraType;
			}
			set
			{
				this.m_pxPivGuiConfig->m_eCameraType = (eRxPivCameraType_t)value;
			}
		}



		[Description("Int: X-component of the upper left corner for computation bounding box. -1 for full bound, zero based, top left = (0,0)")]
		[DisplayName("BBox upper left x")]
		[DefaultValue(-1)]
		[Category("Image Properties")]
		public int UpperLeft_x
		{
			get
			{
				// The x properties map to the column fields (_c) and the y properties to the row
				// fields (_r).
				return this.m_pxPivGuiConfig->i_upleft_c;
			}
			set
			{
				// Stored as given; neither corner order nor image size is checked here.
				this.m_pxPivGuiConfig->i_upleft_c = value;
			}
		}



		[DisplayName("BBox upper left y")]
		[Category("Image Properties")]
		[DefaultValue(-1)]
		[Description("Int: Y-component of the upper left corner for computation bounding box. -1 for full bound, zero based, top left = (0,0)")]
		public int UpperLeft_y
		{
			get
			{
				return this.m_pxPivGuiConfig->i_upleft_r;
			}
			set
			{
				this.m_pxPivGuiConfig->i_upleft_r = value;
			}
		}



		[DisplayName("BBox lower right x")]
		[Category("Image Properties")]
		[Description("Int: X-component of the lower right corner for computation bounding box. -1 for full bound, zero based, top left = (0,0)")]
		[DefaultValue(-1)]
		public int LowerRight_x
		{
			get
			{
				return this.m_pxPivGuiConfig->i_lowrite_c;
			}
			set
			{
				this.m_pxPivGuiConfig->i_lowrite_c = value;
			}
		}



		[DisplayName("BBox lower right y")]
		[Category("Image Properties")]
		[Description("Int: Y-component of the lower right corner for computation bounding box. -1 for full bound, zero based, top left = (0,0)")]
		[DefaultValue(-1)]
		public int LowerRight_y
		{
			get
			{
				return this.m_pxPivGuiConfig->i_lowrite_r;
			}
			set
			{
				this.m_pxPivGuiConfig->i_lowrite_r = value;
			}
		}



		[Category("Image Properties")]
		[Description("Bool: Set to true if image is to be inverted, i.e. value = 255-value")]
		[DisplayName("Invert image brightness?")]
		[DefaultValue(false)]
		public bool InvertImage
		{
			get
			{
				// Reads only the managed field; the native block has no part in this setting.
				return this.m_bInvertImage;
			}
			set
			{
				this.m_bInvertImage = value;
			}
		}



		[Description("Expected density of particle distribution. LOW for only spatially distinct particles, HIGH for multiple particles per lens.")]
		[DefaultValue(ERxPivParticleDensity.MEDIUM)]
		[DisplayName("Density of particles")]
		[Category("Estimation")]
		public ERxPivParticleDensity ParticleDesity
		{
			get
			{
				// A zeroed block gives 0, which is MEDIUM, matching the default.
				return (ERxPivParticleDensity)this.m_pxPivGuiConfig->density;
			}
			set
			{
				this.m_pxPivGuiConfig->density = (eRxPivParticleDensity_t)value;
			}
		}



		[Category("Estimation")]
		[DisplayName("Time Matcher Type")]
		[Description("Type of time tracking method. VISUAL: prefer visual similarity. DISTANCE: prefer minimal distance.")]
		[DefaultValue(ERxPivTimeMatchType.DISTANCE)]
		public ERxPivTimeMatchType TimeMatchType
		{
			get
			{
				// The DISTANCE default comes from the explicit constructor assignment; a zeroed
				// block alone would give VISUAL.
				return (ERxPivTimeMatchType)this.m_pxPivGuiConfig->time_match;
			}
			set
			{
				this.m_pxPivGuiConfig->time_match = (eRxPivTimeMatchType_t)value;
			}
		}



		[DisplayName("Particle radius minimum")]
		[Category("Estimation")]
		[DefaultValue(0.25)]
		[Description("Double: Minimum radius of particles to be considered.")]
		public double MinimumParticleRadius
		{
			get
			{
				return this.m_pxPivGuiConfig->min_part_r;
			}
			set
			{
				// Stored as given; its order against MaximumParticleRadius is not enforced here.
				this.m_pxPivGuiConfig->min_part_r = value;
			}
		}



		[Description("Double: Maximum radius of particles to be considered.")]
		[DisplayName("Particle radius maximum")]
		[DefaultValue(3.0)]
		[Category("Estimation")]
		public double MaximumParticleRadius
		{
			get
			{
				return this.m_pxPivGuiConfig->max_part_r;
			}
			set
			{
				this.m_pxPivGuiConfig->max_part_r = value;
			}
		}



		[Category("Estimation")]
		[DisplayName("Particle brightness minimum")]
		[Description("Double: Minimum brightness of particles to be detected. Used to avoid detection of background noise.")]
		[DefaultValue(30.0)]
		public double MinimumParticleBrightness
		{
			get
			{
				return this.m_pxPivGuiConfig->min_part_bri;
			}
			set
			{
				this.m_pxPivGuiConfig->min_part_bri = value;
			}
		}



		[Category("Estimation")]
		[Description("Int: Background brightness to use for initialization of estimation. Average brightness of image background, particles not included!")]
		[DisplayName("Background brightness avg.")]
		[DefaultValue(0)]
		public int InitialBackgroundBrightness
		{
			get
			{
				// The default 0 comes from the zeroed block, not from an assignment in the
				// constructor.
				return this.m_pxPivGuiConfig->noise_bri_mean;
			}
			set
			{
				this.m_pxPivGuiConfig->noise_bri_mean = value;
			}
		}



		[DefaultValue(10)]
		[DisplayName("Particles per lens limit")]
		[Category("Estimation")]
		[Description("Int: Limit for particles per lens. When more particles are detected in a single lens, all it's particles are discarded. Reduce limit to cancel lenses with high background interference!")]
		public int MaxParticlesPerLens
		{
			get
			{
				return this.m_pxPivGuiConfig->max_block_part;
			}
			set
			{
				this.m_pxPivGuiConfig->max_block_part = value;
			}
		}



		[Description("Int: Number of processes used for image processing. Do not use more than available CPU cores.")]
		[Category("Estimation")]
		[DisplayName("Number of threads")]
		[DefaultValue(4)]
		public int NumProcesses
		{
			get
			{
				return this.m_pxPivGuiConfig->num_proc;
			}
			set
			{
				// Passed through without any limit, including against the number of CPU cores.
				this.m_pxPivGuiConfig->num_proc = value;
			}
		}



		[DefaultValue(false)]
		[Category("Estimation")]
		[DisplayName("Use lens type 1?")]
		[Description("Bool: Use lenses of type 1 (red in RxLive), applicable to far particles.")]
		public bool UseLens1
		{
			get
			{
				// use_rayleighs is indexed from 0, so lens type 1 is element 0, type 2 is element
				// 1 and type 3 is element 2; fixed-buffer access through the pointer has no bounds
				// check.
				return this.m_pxPivGuiConfig->use_rayleighs[0];
			}
			set
			{
				this.m_pxPivGuiConfig->use_rayleighs[0] = value;
			}
		}



		[Description("Bool: Use lenses of type 2 (green in RxLive), applicable to mid-range particles.")]
		[DisplayName("Use lens type 2?")]
		[DefaultValue(true)]
		[Category("Estimation")]
		public bool UseLens2
		{
			get
			{
				return this.m_pxPivGuiConfig->use_rayleighs[1];
			}
			set
			{
				this.m_pxPivGuiConfig->use_rayleighs[1] = value;
			}
		}



		[Category("Estimation")]
		[DisplayName("Use lens type 3?")]
		[DefaultValue(true)]
		[Description("Bool: Use lenses of type 3 (blue in RxLive), applicable to close particles.")]
		public bool UseLens3
		{
			get
			{
				return this.m_pxPivGuiConfig->use_rayleighs[2];
			}
			set
			{
				this.m_pxPivGuiConfig->use_rayleighs[2] = value;
			}
		}



		[Description("Double: Maximal allowed distance between match particle and epipolar line of reference particle.")]
		[DisplayName("Max. epipolar distance")]
		[DefaultValue(0.75)]
		[Category("Estimation")]
		public double MaxEpilineDist
		{
			get
			{
				return this.m_pxPivGuiConfig->max_dist_to_epi_line;
			}
			set
			{
				this.m_pxPivGuiConfig->max_dist_to_epi_line = value;
			}
		}



		[Description("Bool: Enable PIV mode. Time matching is only applied for succeeding image pairs (1<->2 ; 3<->4 ...).")]
		[DisplayName("PIV mode")]
		[DefaultValue(false)]
		[Category("Estimation")]
		public bool PivMode
		{
			get
			{
				// Starts false from the zeroed block.
				return this.m_pxPivGuiConfig->m_bPivMode;
			}
			set
			{
				this.m_pxPivGuiConfig->m_bPivMode = value;
			}
		}



		[DefaultValue(true)]
		[DisplayName("Enable visualization?")]
		[Description("Bool: activate data recording for estimation-visualization. Deactivate to reduce memory and runtime effort. NOTE: no visualization will be available!")]
		[Category("Misc")]
		public bool ShowViz
		{
			get
			{
				// Backed by the native b_evaluate field.
				return this.m_pxPivGuiConfig->b_evaluate;
			}
			set
			{
				this.m_pxPivGuiConfig->b_evaluate = value;
			}
		}



		[DisplayName("Start at image")]
		[Description("Int: Index of image in sequence to start estimation (1-based).")]
		[DefaultValue(1)]
		[Category("Misc")]
		public int StartImage
		{
			get
			{
				return this.m_pxPivGuiConfig->start_frame_first_img;
			}
			set
			{
				// 1-based frame indices stored as given; unlike CRxBgImageConfig, no clamping or
				// start-before-stop ordering is applied.
				this.m_pxPivGuiConfig->start_frame_first_img = value;
			}
		}



		[DefaultValue(2)]
		[Description("Int: Index of image in sequence to stop estimation (1-based).")]
		[DisplayName("Stop at image")]
		[Category("Misc")]
		public int StopImage
		{
			get
			{
				return this.m_pxPivGuiConfig->stop_frame_last_img;
			}
			set
			{
				this.m_pxPivGuiConfig->stop_frame_last_img = value;
			}
		}



		[DisplayName("Time Delta")]
		[DefaultValue(1.0)]
		[Category("Misc")]
		[Description("Double: Time delta between subsequent images. In PIV mode use the time difference in a double shoot. For standard sequences use 1 divided by frames per second of image sequence.")]
		public double DeltaTime
		{
			get
			{
				return this.m_pxPivGuiConfig->deltaTime;
			}
			set
			{
				// For a sequence at 25 frames per second, the description gives 1 / 25 = 0.04.
				this.m_pxPivGuiConfig->deltaTime = value;
			}
		}
	}
}
