/*
 * Static helpers shared by the components hold the connection to a CSi program, set the model's
 * units to match the Rhino document, convert values and geometry between Rhino units and model
 * units, and handle list and grid bookkeeping. A component first registers itself with
 * SetGH_ActiveObject, because every message here is posted through it. A Get...Object method then
 * fills SAPObject, GetSapModel takes its SapModel, and later calls check IsAttached. Conversion
 * tables are built lazily on first use by SetConversionFactors, which also switches the model's
 * units, and CleanUpVariables drops the connection references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Geometry;
using Rhino;
using CSiAPIv1;

namespace Kudu
{
  /// <summary>
  /// All members are static, and the private constructor prevents instances, so this state is
  /// shared by every component loaded in the process.
  /// </summary>
  public sealed class Utilities
  {
      // SAP2000 API resources:
      // https://wiki.csiamerica.com/display/kb/SAP2000+API+Documentation+and+Examples
      // http://wiki.csiamerica.com/display/kb/Initializing+and+terminating+API
      // https://wiki.csiamerica.com/display/kb/Undocumented+SAP2000+API+Methods
      // https://opensees.berkeley.edu/wiki/index.php/Using_SAP_to_define_a_structural_model

      // OAPI documentation:
      // https://wiki.csiamerica.com/display/kb/SAP2000+OAPI+Documentation


      // -------------------------------------------------
      // ACTIVE GRASSHOPPER OBJECT -----------------------
      // -------------------------------------------------

      private static GH_ActiveObject gH_ActiveObject;

      private Utilities() { }

      /// <summary>
      /// Every message-posting method below writes to this object, so it must be set before any of
      /// them runs. CleanUpVariables resets it to null.
      /// </summary>
      public static void SetGH_ActiveObject(GH_ActiveObject gH_AO)
      {
          gH_ActiveObject = gH_AO;
      }


      // -------------------------------------------------
      // SAP2000 OBJECTS ---------------------------------
      // -------------------------------------------------

      private static CSiAPIv1.cHelper helper;

      /// <summary>
      /// Creates a new Helper on each call and stores it in the shared field that each Get...Object
      /// method then uses. It returns false with an error only when no helper is obtained.
      /// </summary>
      public static bool GetHelper()
      {
          // create API helper object
          helper = new CSiAPIv1.Helper();
          if (helper == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Cannot create an instance of the Helper object.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Set by the Get...Object methods and read by GetSapModel; a failed attach leaves it null.
      /// </summary>
      public static CSiAPIv1.cOAPI SAPObject { get; private set; }

      public static string SAPObjectName { get; private set; }

      /// <summary>
      /// Attaches to a running SAP2000 by its API object name, storing the result in SAPObject and
      /// the name in SAPObjectName. A null result posts an error and returns false.
      /// </summary>
      public static bool GetSAPObject()
      {
          if (!GetHelper())
          {
              return false;
          }

          // attach to a running instance of SAP2000
          SAPObjectName = "CSI.SAP2000.API.SAPObject";
          SAPObject = helper.GetObject(SAPObjectName);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program SAP2000 found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Follows the same flow as GetSAPObject, but with the ETABS object name.
      /// </summary>
      public static bool GetETABSObject()
      {
          if (!GetHelper())
          {
              return false;
          }

          // attach to a running instance of ETABS
          SAPObjectName = "CSI.ETABS.API.ETABSObject";
          SAPObject = helper.GetObject(SAPObjectName);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program ETABS found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Follows the same flow as GetSAPObject, but with the object name set below.
      /// </summary>
      public static bool GetSAFEObject()
      {
          if (!GetHelper())
          {
              return false;
          }

          // attach to a running instance of SAFE
          SAPObjectName = "CSI.SAFE.API.ETABSObject";
          SAPObject = helper.GetObject(SAPObjectName);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program SAFE found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Follows the same flow as GetSAPObject, but with the CSiBridge object name.
      /// </summary>
      public static bool GetCSiBridgeObject()
      {
          if (!GetHelper())
          {
              return false;
          }

          // attach to a running instance of CSiBridge
          SAPObjectName = "CSI.CSiBridge.API.SAPObject";
          SAPObject = helper.GetObject(SAPObjectName);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program CSiBridge found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Used when a path is given: instead of attaching, the helper starts a new instance from
      /// ProgramPath. SAPObjectName is still set, although CreateObject takes only the path.
      /// </summary>
      public static bool GetSAPObject(string ProgramPath)
      {
          if (!GetHelper())
          {
              return false;
          }

          // create an instance of SAP2000
          SAPObjectName = "CSI.SAP2000.API.SAPObject";
          SAPObject = helper.CreateObject(ProgramPath);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program SAP2000 found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Path overload for ETABS, following the same flow as GetSAPObject(string).
      /// </summary>
      public static bool GetETABSObject(string ProgramPath)
      {
          if (!GetHelper())
          {
              return false;
          }

          // create an instance of ETABS
          SAPObjectName = "CSI.ETABS.API.ETABSObject";
          SAPObject = helper.CreateObject(ProgramPath);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program ETABS found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Path overload following the same flow as GetSAPObject(string).
      /// </summary>
      public static bool GetSAFEObject(string ProgramPath)
      {
          if (!GetHelper())
          {
              return false;
          }

          // create an instance of SAFE
          SAPObjectName = "CSI.SAFE.API.ETABSObject";
          SAPObject = helper.CreateObject(ProgramPath);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program SAFE found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Path overload for CSiBridge, following the same flow as GetSAPObject(string).
      /// </summary>
      public static bool GetCSiBridgeObject(string ProgramPath)
      {
          if (!GetHelper())
          {
              return false;
          }

          // create an instance of CSiBridge
          SAPObjectName = "CSI.CSiBridge.API.SAPObject";
          SAPObject = helper.CreateObject(ProgramPath);
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program CSiBridge found or failed to attach.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Written only by GetSapModel and CleanUpVariables; IsAttached and the unit methods read it.
      /// </summary>
      public static cSapModel SapModel { get; private set; }

      /// <summary>
      /// Takes the model from whichever program object the last Get...Object call stored, so one of
      /// those calls must succeed first. A null object or a null model posts an error and returns
      /// false.
      /// </summary>
      public static bool GetSapModel()
      {
          // attach a SapModel object reference to the now running instance of SAP2000
          if (SAPObject == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program found or failed to attach.");
              return false;
          }
          SapModel = SAPObject.SapModel;
          if (SapModel == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "SAPObject.SapModel == null.");
              return false;
          }
          return true;
      }

      /// <summary>
      /// Counts the connection as live when SapModel is set and asking it for the present
      /// coordinate system returns non-null. Both failure paths post an error and return false.
      /// </summary>
      public static bool IsAttached()
      {
          // check if connected to a running instance of the program
          if (SapModel == null)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "SAPObject.SapModel == null.");
              return false;
          }
          if (SapModel.GetPresentCoordSystem() != null)
          {
              return true;
          }
          gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No running instance of the program found or failed to attach.");
          return false;
      }


      // -------------------------------------------------
      // SAP2000 UNIT SYSTEM -----------------------------
      // -------------------------------------------------

      public static string RhinoDocUnitSystemName { get; set; }

      /// <summary>
      /// Holds "Imperial", "SI", or null after an unsupported Rhino unit. SetSapModelPresentUnits
      /// and SetConversionFactors branch on it.
      /// </summary>
      public static string UnitSystem { get; set; }

      /// <summary>
      /// Maps the active document's unit abbreviation: in and ft give Imperial, and mm, cm and m
      /// give SI. Any other unit posts a warning, sets UnitSystem to null and returns false, which
      /// stops unit setup and table building.
      /// </summary>
      public static bool GetRhinoDocUnitSystemName()
      {
          // get current Rhino model units
          RhinoDocUnitSystemName = Rhino.RhinoDoc.ActiveDoc.GetUnitSystemName(true, true, true, true);
          // The raw abbreviation stays in RhinoDocUnitSystemName because SetConversionFactors uses
          // it later to pick the distance unit for AbsoluteDistance.
          switch (RhinoDocUnitSystemName)
          {
              case "in":
                  UnitSystem = "Imperial";
                  break;
              case "ft":
                  UnitSystem = "Imperial";
                  break;
              case "mm":
                  UnitSystem = "SI";
                  break;
              case "cm":
                  UnitSystem = "SI";
                  break;
              case "m":
                  UnitSystem = "SI";
                  break;
              default:
                  gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Rhino.RhinoDoc.ActiveDoc.GetUnitSystemName() != \'in\' || \'ft\' || \'mm\' || \'cm\' || \'m\'.");
                  UnitSystem = null;
                  return false;
          }
          return true;  // GetRhinoDocUnitSystemName() successful
      }

      /// <summary>
      /// SapModelPresentUnits holds the units written to the model, and SapModelTempPresentUnits
      /// holds the units the model had just before, for restoring later.
      /// </summary>
      public static eUnits SapModelPresentUnits { get; private set; }
      public static eUnits SapModelTempPresentUnits { get; private set; }

      /// <summary>
      /// Requires a live connection and a supported Rhino unit. Imperial documents get lb_in_F and
      /// SI documents get N_mm_C, so every conversion factor is expressed in pounds, inches and
      /// Fahrenheit, or in newtons, millimetres and Celsius.
      /// </summary>
      public static bool SetSapModelPresentUnits()
      {
          if (!IsAttached()) { return false; }
          if (!GetRhinoDocUnitSystemName()) { return false; }

          // set model units in the running instance of SAP2000
          SapModelTempPresentUnits = SapModel.GetPresentUnits();
          // The previous units are saved just above. A second call made without restoring in
          // between saves the units set by the first call, so the model's earlier units are no
          // longer kept.
          switch (UnitSystem)
          {
              case "Imperial":
                  SapModelPresentUnits = eUnits.lb_in_F;
                  break;
              case "SI":
                  SapModelPresentUnits = eUnits.N_mm_C;
                  break;
          }
          SapModel.SetPresentUnits(SapModelPresentUnits);
          return true;  // SetSapModelPresentUnits() successful
      }

      /// <summary>
      /// Restores the units saved by the last SetSapModelPresentUnits call; before any such call,
      /// the saved value is the enum default.
      /// </summary>
      public static bool SetSapModelTempPresentUnits()
      {
          if (!IsAttached()) { return false; }

          // set model units in the running instance of SAP2000
          SapModel.SetPresentUnits(SapModelTempPresentUnits);
          return true;  // SetSapModelTempPresentUnits successful
      }

      // temporal units
      public enum Unit
      {
          /// <summary>
          /// Each member's value is its index into the factor and name arrays, so the members must
          /// stay in the same order as the rows of the four tables in SetConversionFactors.
          /// </summary>
          AbsoluteDistance = 0,
          StructureArea,
          Angles,
          Length,
          Area,
          RebarArea,
          RebarArea_Length,
          TranslationalDispl,
          RotationalDispl,
          Force,
          Force_Length,
          Force_Area,
          Moment,
          Moment_Length,
          Temperature,
          TemperatureChange,
          TemperatureGradient,
          StressInput,
          StressOutput,
          Strain,
          Modulus,
          TranslationalStiffness,
          RotationalStiffness,
          Period,
          Frequency,
          AccelerationTrans,
          VelocityTrans,
          Mass,
          Mass_Length,
          Mass_Area,
          Mass_Volume,
          Weight,
          Weight_Length,
          Weight_Area,
          Weight_Volume,
          ThermalCoefficient,
      }

      /// <summary>
      /// Starts as all zeros, one slot per Unit member; GetConversionFactor treats a zero as "not
      /// built yet".
      /// </summary>
      private static double[] conversionFactors = new double[Enum.GetNames(typeof(Unit)).Length];
      /// <summary>
      /// Starts with null entries, which GetConversionFactorName treats as "not built yet".
      /// SetConversionFactors replaces the whole array.
      /// </summary>
      public static string[] conversionFactorNames = new string[Enum.GetNames(typeof(Unit)).Length];

      /// <summary>
      /// Builds both tables in model units and keeps the one that matches UnitSystem. Each factor
      /// is the number of model units in one display unit. For a document in feet, AbsoluteDistance
      /// is 12, so 10 ft becomes 120 in; Force is 1000, so 5 kip becomes 5000 lb. Because it calls
      /// SetSapModelPresentUnits first, building the tables also switches the running model's
      /// units.
      /// </summary>
      public static bool SetConversionFactors()
      {
          // If the model is not attached or the Rhino unit is unsupported, it returns false and
          // the previous arrays, or the starting zeros and nulls, remain.
          if (!SetSapModelPresentUnits()) { return false; }

          // Imperial units
          double u_inch = 1;
          // Inches, pounds and Fahrenheit are 1 because they are the Imperial model units, and
          // everything else is a multiple: u_ft is 12, u_area_ft is 144, and u_kip is 1000.
          double u_area_inch = Math.Pow(u_inch, 2);
          double u_ft = 12 * u_inch;
          double u_area_ft = Math.Pow(u_ft, 2);
          double u_volume_ft = Math.Pow(u_ft, 3);
          double u_ft4 = Math.Pow(u_ft, 4);
          double u_lbf = 1;
          double u_kip = 1000 * u_lbf;
          double u_F = 1;

          // common units
          double u_deg = 1;
          // Angles, rotations, cycles and seconds keep a factor of 1, and the SI table below
          // reuses these same values.
          double u_rad = 1;
          double u_cyc = 1;
          double u_sec = 1;
          double u_sec2 = Math.Pow(u_sec, 2);

          // conversion factors
          double[] conversionFactorsIN_FT =
          {
                  u_ft,                                   // Unit.AbsoluteDistance
                  u_area_ft,                              // Unit.StructureArea
                  u_deg,                                  // Unit.Angles
                  u_inch,                                 // Unit.Length
                  u_area_inch,                            // Unit.Area
                  u_area_inch,                            // Unit.RebarArea
                  u_area_inch / u_ft,                     // Unit.RebarArea_Length
                  u_inch,                                 // Unit.TranslationalDispl
                  u_rad,                                  // Unit.RotationalDispl
                  u_kip,                                  // Unit.Force
                  u_kip / u_ft,                           // Unit.Force_Length
                  u_lbf / u_area_ft,                      // Unit.Force_Area
                  u_kip * u_ft,                           // Unit.Moment
                  u_kip * u_ft / u_ft,                    // Unit.Moment_Length
                  u_F,                                    // Unit.Temperature
                  u_F,                                    // Unit.TemperatureChange
                  u_F / u_ft,                             // Unit.TemperatureGradient
                  u_lbf / u_area_inch,                    // Unit.StressInput
                  u_lbf / u_area_inch,                    // Unit.StressOutput
                  u_inch / u_inch,                        // Unit.Strain
                  u_lbf / u_area_inch,                    // Unit.Modulus
                  u_kip / u_inch,                         // Unit.TranslationalStiffness
                  u_kip * u_inch / u_rad,                 // Unit.RotationalStiffness
                  u_sec,                                  // Unit.Period
                  u_cyc / u_sec,                          // Unit.Frequency
                  u_inch / u_sec2,                        // Unit.AccelerationTrans
                  u_inch / u_sec,                         // Unit.VelocityTrans
                  u_lbf * u_sec2 / u_ft,                  // Unit.Mass
                  u_lbf * u_sec2 / u_area_ft,             // Unit.Mass_Length
                  u_lbf * u_sec2 / u_volume_ft,           // Unit.Mass_Area
                  u_lbf * u_sec2 / u_ft4,                 // Unit.Mass_Volume
                  u_kip,                                  // Unit.Weight
                  u_lbf / u_ft,                           // Unit.Weight_Length
                  u_lbf / u_area_ft,                      // Unit.Weight_Area
                  u_lbf / u_volume_ft,                    // Unit.Weight_Volume
                  1 / u_F,                                // Unit.ThermalCoefficient
          };

          // Labels for the Imperial table, row for row; a change to one array needs the matching
          // change in the other.
          string[] conversionFactorNamesIN_FT =
          {
                  "ft",                                   // Unit.AbsoluteDistance
                  "ft2",                                  // Unit.StructureArea
                  "deg",                                  // Unit.Angles
                  "inch",                                 // Unit.Length
                  "in2",                                  // Unit.Area
                  "in2",                                  // Unit.RebarArea
                  "in2 / ft",                             // Unit.RebarArea_Length
                  "inch",                                 // Unit.TranslationalDispl
                  "rad",                                  // Unit.RotationalDispl
                  "kip",                                  // Unit.Force
                  "kip / ft",                             // Unit.Force_Length
                  "lb / ft2",                             // Unit.Force_Area
                  "kip * ft",                             // Unit.Moment
                  "kip * ft / ft",                        // Unit.Moment_Length
                  "F",                                    // Unit.Temperature
                  "F",                                    // Unit.TemperatureChange
                  "F / ft",                               // Unit.TemperatureGradient
                  "lb / in2",                             // Unit.StressInput
                  "lb / in2",                             // Unit.StressOutput
                  "inch / inch",                          // Unit.Strain
                  "lb / in2",                             // Unit.Modulus
                  "kip / inch",                           // Unit.TranslationalStiffness
                  "kip * inch / rad",                     // Unit.RotationalStiffness
                  "sec",                                  // Unit.Period
                  "cyc / sec",                            // Unit.Frequency
                  "inch / sec2",                          // Unit.AccelerationTrans
                  "inch / sec",                           // Unit.VelocityTrans
                  "lb * sec2 / ft",                       // Unit.Mass
                  "lb * sec2 / ft2",                      // Unit.Mass_Length
                  "lb * sec2 / ft3",                      // Unit.Mass_Area
                  "lb * sec2 / ft4",                      // Unit.Mass_Volume
                  "kip",                                  // Unit.Weight
                  "lb / ft",                              // Unit.Weight_Length
                  "lb / ft2",                             // Unit.Weight_Area
                  "lb / ft3",                             // Unit.Weight_Volume
                  "1 / F",                                // Unit.ThermalCoefficient
          };

          // SI units
          double u_mm = 1;
          // Millimetres, newtons and Celsius are 1 in SI, so u_m is 1000, u_area_m is 1000000 and
          // u_kN is 1000. For example, 2 m becomes 2000 mm, and 3 kN/m becomes 3 N/mm, because
          // 1000 / 1000 is 1.
          double u_area_mm = Math.Pow(u_mm, 2);
          double u_cm = 10 * u_mm;
          double u_area_cm = Math.Pow(u_cm, 2);
          double u_m = 1000 * u_mm;
          double u_area_m = Math.Pow(u_m, 2);
          double u_volume_m = Math.Pow(u_m, 3);
          double u_N = 1;
          double u_kN = 1000 * u_N;
          double u_C = 1;
          // u_N_mm2 is 1, so stresses and moduli pass through unchanged and are labelled MPa.
          double u_N_mm2 = u_N / u_area_mm;
          // The model's mass unit is N * s2 / mm = 1000 kg, so 1 kg is 0.001 of it.
          double u_kg = 0.001;

          // conversion factors
          double[] conversionFactorsM_MM =
          {
              u_m,                        // Unit.AbsoluteDistance
              u_area_m,                   // Unit.StructureArea
              u_deg,                      // Unit.Angles
              u_mm,                       // Unit.Length
              u_area_cm,                  // Unit.Area
              u_area_mm,                  // Unit.RebarArea
              u_area_mm / u_m,            // Unit.RebarArea_Length
              u_mm,                       // Unit.TranslationalDispl
              u_rad,                      // Unit.RotationalDispl
              u_kN,                       // Unit.Force
              u_kN / u_m,                 // Unit.Force_Length
              u_kN / u_area_m,            // Unit.Force_Area
              u_kN * u_m,                 // Unit.Moment
              u_kN * u_m / u_m,           // Unit.Moment_Length
              u_C,                        // Unit.Temperature
              u_C,                        // Unit.TemperatureChange
              u_C / u_m,                  // Unit.TemperatureGradient
              u_N_mm2,                    // Unit.StressInput
              u_N_mm2,                    // Unit.StressOutput
              u_mm / u_mm,                // Unit.Strain
              u_N_mm2,                    // Unit.Modulus
              u_kN / u_m,                 // Unit.TranslationalStiffness
              u_kN * u_m / u_rad,         // Unit.RotationalStiffness
              u_sec,                      // Unit.Period
              u_cyc / u_sec,              // Unit.Frequency
              u_mm / u_sec2,              // Unit.AccelerationTrans
              u_mm / u_sec,               // Unit.VelocityTrans
              u_kg,                       // Unit.Mass
              u_kg / u_m,                 // Unit.Mass_Length
              u_kg / u_area_m,            // Unit.Mass_Area
              u_kg / u_volume_m,          // Unit.Mass_Volume
              u_kN,                       // Unit.Weight
              u_N / u_m,                  // Unit.Weight_Length
              u_kN / u_area_m,            // Unit.Weight_Area
              u_kN / u_volume_m,          // Unit.Weight_Volume
              1 / u_C,                    // Unit.ThermalCoefficient
          };

          // In this table, Area uses cm2 with a factor of 100, so 5 cm2 becomes 500 mm2, while
          // RebarArea stays in mm2 with a factor of 1.
          string[] conversionFactorNamesM_MM =
          {
              "m",                        // Unit.AbsoluteDistance
              "m2",                       // Unit.StructureArea
              "deg",                      // Unit.Angles
              "mm",                       // Unit.Length
              "cm2",                      // Unit.Area
              "mm2",                      // Unit.RebarArea
              "mm2 / m",                  // Unit.RebarArea_Length
              "mm",                       // Unit.TranslationalDispl
              "rad",                      // Unit.RotationalDispl
              "kN",                       // Unit.Force
              "kN / m",                   // Unit.Force_Length
              "kN / m2",                  // Unit.Force_Area
              "kN * m",                   // Unit.Moment
              "kN * m / m",               // Unit.Moment_Length
              "C",                        // Unit.Temperature
              "C",                        // Unit.TemperatureChange
              "C / m",                    // Unit.TemperatureGradient
              "MPa",                      // Unit.StressInput
              "MPa",                      // Unit.StressOutput
              "mm / mm",                  // Unit.Strain
              "MPa",                      // Unit.Modulus
              "kN / m",                   // Unit.TranslationalStiffness
              "kN * m / rad",             // Unit.RotationalStiffness
              "sec",                      // Unit.Period
              "cyc / sec",                // Unit.Frequency
              "mm / sec2",                // Unit.AccelerationTrans
              "mm / sec",                 // Unit.VelocityTrans
              "kg",                       // Unit.Mass
              "kg / m",                   // Unit.Mass_Length
              "kg / m2",                  // Unit.Mass_Area
              "kg / m3",                  // Unit.Mass_Volume
              "kN",                       // Unit.Weight
              "N / m",                    // Unit.Weight_Length
              "kN / m2",                  // Unit.Weight_Area
              "kN / m3",                  // Unit.Weight_Volume
              "1 / C",                    // Unit.ThermalCoefficient
          };

          // assign conversion factors with corresponding strings
          switch (UnitSystem)
          {
              // Both tables are new local arrays on each call, so overwriting index 0 changes only
              // this call's arrays. A document in ft keeps AbsoluteDistance at 12, and a document
              // in inches sets it to 1.
              case "Imperial":
                  conversionFactors            = conversionFactorsIN_FT;
                  conversionFactorNames        = conversionFactorNamesIN_FT;
                  if (RhinoDocUnitSystemName == "in")
                  {
                      conversionFactors    [0]    = u_inch;
                      conversionFactorNames[0]    = "inch";
                  }

                  break;

              // A document in m keeps AbsoluteDistance at 1000. A document in mm sets it to 1, and
              // one in cm sets it to 10, so 5 cm becomes 50 mm.
              case "SI":
                  conversionFactors            = conversionFactorsM_MM;
                  conversionFactorNames        = conversionFactorNamesM_MM;
                  if (RhinoDocUnitSystemName == "mm")
                  {
                      conversionFactors    [0]    = u_mm;
                      conversionFactorNames[0]    = "mm";
                  }
                  if (RhinoDocUnitSystemName == "cm")
                  {
                      conversionFactors    [0]    = u_cm;
                      conversionFactorNames[0]    = "cm";
                  }

                  break;
          }

          return true;  // SetConversionFactors() successful
      }

      /// <summary>
      /// Builds the tables on first use, while the slot still holds the starting zero. The result
      /// of SetConversionFactors is not checked, so when building fails the returned factor stays
      /// 0, unless an earlier call built the tables.
      /// </summary>
      public static double GetConversionFactor(Unit unit)
      {
          // check if conversion factor is initialized, if uninitialized, then initialize correct conversion factor
          if (conversionFactors[(int)unit] == 0)
          {
              SetConversionFactors();
          }

          return conversionFactors[(int)unit];
      }

      /// <summary>
      /// Uses the same lazy build, keyed on a null or empty name. When building fails, the name
      /// stays null unless an earlier call built the tables.
      /// </summary>
      public static string GetConversionFactorName(Unit unit)
      {
          // check if conversion factor is initialized, if uninitialized, then initialize correct conversion factor
          if (String.IsNullOrEmpty(conversionFactorNames[(int)unit]))
          {
              SetConversionFactors();
          }

          return conversionFactorNames[(int)unit];
      }

      /// <summary>
      /// Multiplies, taking a Rhino-unit value to model units: with SI and a metre document, 2.5
      /// for AbsoluteDistance becomes 2500.
      /// </summary>
      public static void ConvertToDefaultUnits(ref double value, Unit unit)
      {
          value = value * GetConversionFactor(unit);
      }

      /// <summary>
      /// Fetches the factor once and scales each element in place, so the caller's list changes
      /// even without reassigning it.
      /// </summary>
      public static void ConvertToDefaultUnits(ref List<double> values, Unit unit)
      {
          double CF = GetConversionFactor(unit);
          for (int i = 0; i < values.Count; i++)
          {
              values[i] *= CF;
          }
      }

      public static void ConvertToDefaultUnits(ref double[] values, Unit unit)
      {
          double CF = GetConversionFactor(unit);
          for (int i = 0; i < values.Length; i++)
          {
              values[i] *= CF;
          }
      }

      /// <summary>
      /// Divides by the factor, the inverse of ConvertToDefaultUnits: 2500 mm read from the model
      /// becomes 2.5 for a metre document.
      /// </summary>
      public static void ConvertFromDefaultUnits(ref double value, Unit unit)
      {
          value = value / GetConversionFactor(unit);
      }

      public static void ConvertFromDefaultUnits(ref List<double> values, Unit unit)
      {
          double CF = GetConversionFactor(unit);
          for (int i = 0; i < values.Count; i++)
          {
              values[i] /= CF;
          }
      }

      public static void ConvertFromDefaultUnits(ref double[] values, Unit unit)
      {
          double CF = GetConversionFactor(unit);
          for (int i = 0; i < values.Length; i++)
          {
              values[i] /= CF;
          }
      }

      /// <summary>
      /// Scales each point about the world origin by the factor. Point3d is a struct, so each item
      /// is copied, transformed and written back.
      /// </summary>
      public static void ConvertToDefaultUnits(ref List<Point3d> points, Unit unit)
      {
          double CF = GetConversionFactor(unit);
          Transform xform = Transform.Scale(new Point3d(0, 0, 0), CF);
          for (int i = 0; i < points.Count; i++)
          {
              Point3d temp = points[i];
              temp.Transform(xform);
              points[i] = temp;
          }
      }

      /// <summary>
      /// Line is a struct too, so the write-back is what changes the list.
      /// </summary>
      public static void ConvertToDefaultUnits(ref List<Line> lines, Unit unit)
      {
          double CF = GetConversionFactor(unit);
          Transform xform = Transform.Scale(new Point3d(0, 0, 0), CF);
          for (int i = 0; i < lines.Count; i++)
          {
              Line temp = lines[i];
              temp.Transform(xform);
              lines[i] = temp;
          }
      }

      /// <summary>
      /// Brep is a class, so Transform changes the object held in the list, and temp refers to that
      /// same object.
      /// </summary>
      public static void ConvertToDefaultUnits(ref List<Brep> breps, Unit unit)
      {
          double CF = GetConversionFactor(unit);
          Transform xform = Transform.Scale(new Point3d(0, 0, 0), CF);
          for (int i = 0; i < breps.Count; i++)
          {
              Brep temp = breps[i];
              breps[i].Transform(xform);
              breps[i] = temp;
          }
      }


      // -------------------------------------------------
      // SAP2000 DISPLAY COLOR ---------------------------
      // -------------------------------------------------

      public static int ConvertColorToInt(System.Drawing.Color color)
      {
          // Packs the colour as R + 256*G + 65536*B and drops alpha; for example, (255, 128, 0)
          // gives 255 + 32768 = 33023.
          return color.R + (color.G * 256) + (color.B * 256 * 256);
      }


      // -------------------------------------------------
      // GRID OBJECTS ------------------------------------
      // -------------------------------------------------

      public static void SetGridIDs(ref List<string> gridLineIDs, int numLines)
      {
          // An empty list gets one empty ID, which RepeatLast then copies until the list holds
          // numLines IDs.
          if (gridLineIDs.Count == 0)
          {
              gridLineIDs.Add(String.Empty);
          }
          else if (gridLineIDs.Count == 1)
          {
              // A single one-character ID is counted up by character code: "A" with numLines 4
              // gives A, B, C, D.
              if (gridLineIDs[0].Length == 1)
              {
                  // Single letter:   A = [A, B, C, ..., X, Y, Z]
                  char autoID = gridLineIDs[0].ToCharArray()[0];
                  for (int i = 1; i < numLines; i++)
                  {
                      autoID = (char)(autoID + 1);
                      gridLineIDs.Add(autoID.ToString());
                  }
              }
              else
              {
                  // Letter + Number: A0 = [A1, A2, A3, ..., A998, A999]
                  string idFirstPart = gridLineIDs[0].Substring(0, gridLineIDs[0].Length - 1);
                  // For a longer ID, only the last character is counted up: "B1" with numLines 3
                  // gives B1, B2, B3. A single empty string reaches this branch, and Substring
                  // with length -1 throws ArgumentOutOfRangeException.
                  char idLastPart = gridLineIDs[0].ToCharArray()[gridLineIDs[0].Length - 1];
                  for (int i = 1; i < numLines; i++)
                  {
                      idLastPart = (char)(idLastPart + 1);
                      gridLineIDs.Add(idFirstPart + idLastPart.ToString());
                  }
              }
          }

          // Lists of two or more IDs, and any list still short, are padded with copies of the last
          // ID; a list already holding numLines or more is left unchanged.
          if (gridLineIDs.Count < numLines)
          {
              RepeatLast(ref gridLineIDs, numLines);
          }
      }

      /// <summary>
      /// Returns the values of enum T in declaration order; if T is not an enum, Enum.GetValues
      /// throws ArgumentException.
      /// </summary>
      public static IEnumerable<T> GetEnumValues<T>()
      {
          return Enum.GetValues(typeof(T)).Cast<T>();
      }

      /// <summary>
      /// Moves each line by (xo, yo) and then rotates it rZ degrees about (xo, yo), which equals
      /// rotating about the world origin and then moving. For example, (1, 0) with xo = 10, yo = 0
      /// and rZ = 90 goes to (11, 0) and then to (10, 1).
      /// </summary>
      public static void TransformGridOrigin(ref List<Line> lines, double xo, double yo, double rZ)
      {
          Point3d gOrigin = new Point3d(xo, yo, 0);
          Transform translate = Transform.Translation(xo, yo, 0);
          var rotate = Transform.Rotation((rZ * 2 * Math.PI) / 360, gOrigin);  // convert degrees to radians
          for (int i = 0; i < lines.Count; i++)
          {
              Line line = lines[i];
              line.Transform(translate);
              line.Transform(rotate);
              lines[i] = line;
          }
      }

      /// <summary>
      /// The same move for one point; because the point is passed by ref, the caller's point is
      /// changed.
      /// </summary>
      public static void TransformGridOrigin(ref Point3d point, double xo, double yo, double rZ)
      {
          Point3d gOrigin = new Point3d(xo, yo, 0);
          Transform translate = Transform.Translation(xo, yo, 0);
          var rotate = Transform.Rotation((rZ * 2 * Math.PI) / 360, gOrigin);  // convert degrees to radians

          point.Transform(translate);
          point.Transform(rotate);
      }


      // -------------------------------------------------
      // DATA MANIPULATION -------------------------------
      // -------------------------------------------------

      public static void RepeatData<T>(ref List<T> data, int count)
      {
          // The original items are copied first so the loop appends only them: [a, b] with count 2
          // becomes [a, b, a, b, a, b].
          List<T> temp = new List<T>();
          temp.AddRange(data);
          for (int i = 0; i < count; i++)
          {
              data.AddRange(temp);
          }
      }

      public static void RepeatLast<T>(ref List<T> data, int listLength)
      {
          // Appends copies of the last item until the list holds listLength items. Example: [x]
          // with 3 gives [x, x, x]. On an empty list with listLength > 0, Last throws
          // InvalidOperationException.
          for (int i = data.Count; i < listLength; i++)
          {
              data.Add(data.Last());
          }
      }

      public static void RepeatPattern<T>(ref List<T> data, int listLength)
      {
          List<T> temp = new List<T>();
          temp.AddRange(data);
          // Appends (listLength - 1) / Count + 1 copies of the original items, using integer
          // division: [a, b] with listLength 5 gets 3 copies and ends with 8 items. An empty list
          // makes the division throw DivideByZeroException.
          for (int i = (listLength - 1) / data.Count() + 1; i > 0; i--)
          {
              data.AddRange(temp);
          }
      }

      /// <summary>
      /// When the counts differ, posts an error that names both lists and returns false; the names
      /// appear only in that message.
      /// </summary>
      public static bool CheckListLengthMatch<T>(List<T> listA, string listAName, List<T> listB, string listBName)
      {
          if (listA.Count != listB.Count)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, String.Format("{0}.Count != {1}.Count.", listAName, listBName));
              return false;
          }
          return true;
      }

      /// <summary>
      /// The same check, with a plain count on one side.
      /// </summary>
      public static bool CheckListLengthMatch<T>(int listACount, string listACountName, List<T> listB, string listBName)
      {
          if (listACount != listB.Count)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, String.Format("{0} != {1}.Count.", listACountName, listBName));
              return false;
          }
          return true;
      }

      public static bool CheckListLengthMatch<T>(List<T> listA, string listAName, int listBCount, string listBCountName)
      {
          if (listA.Count != listBCount)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, String.Format("{0}.Count != {1}", listAName, listBCountName));
              return false;
          }
          return true;
      }

      /// <summary>
      /// Maps 0, 1 and 2 to Start, End and Both; any other value, including negatives, gives None.
      /// </summary>
      public static string ConvertBubbleLocIntToString(int bubbleLoc)
      {
          if (bubbleLoc == 0)
          {
              return "Start";
          }
          else if (bubbleLoc == 1)
          {
              return "End";
          }
          else if (bubbleLoc == 2)
          {
              return "Both";
          }
          else
          {
              return "None";
          }
      }

      public static string ConvertBoolToString(Boolean Bool)
      {
          if (Bool)
          {
              return "Yes";
          }
          else if (!Bool)
          {
              return "No";
          }
          else
          {
              return null;
          }
      }


      // -------------------------------------------------
      // SAP2000 OUTPUT CHECKS ---------------------------
      // -------------------------------------------------

      /// <summary>
      /// The mode a saved component keeps in its value table, or the default where it keeps none,
      /// so that a component can build the mode's layout before its saved parameters are read.
      /// </summary>
      public static int StoredMode(GH_IReader reader, int @default)
      {
          int mode = @default;
          GH_IReader valueTable = reader.FindChunk("ValueTable");
          // A missing ValueTable chunk leaves mode at the default; otherwise TryGetInt32 is asked
          // to read Mode into it.
          if (valueTable != null) valueTable.TryGetInt32("Mode", ref mode);
          return mode;
      }

      /// <summary>
      /// 0 posts a remark and returns true, 1 posts an error and returns false, and any other value
      /// returns false with no message.
      /// </summary>
      public static bool CheckRet(int ret)
      {
          if (ret == 0)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "API script completed successfully.");
              return true;
          }
          if (ret == 1)
          {
              gH_ActiveObject.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "API script FAILED to complete.");
              return false;
          }
          return false;
      }

      /// <summary>
      /// Drops the connection and the reporting object, so the next run must attach again and call
      /// SetGH_ActiveObject before messages can be posted. The conversion tables, UnitSystem and
      /// the saved temporary units are kept, so GetConversionFactor keeps returning the factors
      /// built earlier.
      /// </summary>
      public static void CleanUpVariables()
      {
          SapModelPresentUnits = default(eUnits);
          RhinoDocUnitSystemName = null;
          SapModel = null;
          SAPObject = null;
          helper = null;
          gH_ActiveObject = null;
      }
  }
}
