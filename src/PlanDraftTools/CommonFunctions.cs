/*
 * Builds one plan sheet from a Civil 3D drawing by clipping its entities to a rectangular
 * viewframe polyline between two matchlines, l1 and l2. All state is held in static fields: the
 * corridor, current_alignment, the frame and its four sides, the matchlines, the station range and
 * the rotated-frame box. The Set and Find methods fill these fields before CreateOnePlan runs.
 * CreateOnePlan builds min and max offset polylines from the corridor feature lines and closes
 * them between the matchlines. It then sends each entity to a type-specific cut method and can
 * also trim, move lines under the corridor, draw break lines and rotate the plan. Temporary COM
 * entities are added and then erased so their rotate and intersect methods can be used.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil;
using C13N=BelriRio;
using BelriRio.Properties;
using System.Collections;
using System.Reflection;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;

using System.Runtime.CompilerServices;
namespace BelriRio.PlanDraftTools
{ 
   class CommonFunctions
   {
      /// <summary>
      /// Set by SetStartPointOfCurrentAlignmentInViewframe and read whenever only one frame side or
      /// matchline crosses the alignment. True means the alignment starts inside the frame, so that
      /// single crossing is taken as l2, where the alignment leaves; false makes it l1.
      /// </summary>
      public static bool bStartPointOfCurrentAlignmentInViewframe = false;
      #region corridor boundary  
      public static System.Collections.ArrayList corridor_boundary_polylines = new ArrayList();
      /// <summary>
      /// The two corridor edges built by AddCorridorBoundaryPolyline. MinPolyline joins, station by
      /// station, the point with the most negative offset (zero counts here), and MaxPolyline the
      /// point with the largest positive offset. Both are read by
      /// ConstructCorridorBoundaryBetweenTwoLines and StoreBreakLineInformation and are erased at
      /// the end of CreateOnePlan.
      /// </summary>
      public static Polyline MinPolyline = null;
      public static Polyline MaxPolyline = null;

      /// <summary>
      /// current corridor
      /// </summary>
      public static Autodesk.Civil.DatabaseServices.Corridor corridor = null;

      /// <summary>
      /// current viewframe
      /// </summary>
      public static Polyline viewframe = null;

      #region label
      /// <summary>
      /// Ids of the corridor's earthwork labels, filled by CreateOnePlan; entities in it are
      /// clipped by the label rules instead of by type. IsLabelComponent needs it non-null, so both
      /// callers test for null first.
      /// </summary>
      public static ObjectIdCollection label_ids = null;
      #endregion label

		/// <summary>
		/// Intersecting Tolerence
		/// </summary>
      public static double Tolerance = 0.0000001;

		/// <summary>
		/// Cut Range
		/// </summary>
      public static int Distance = 10000;

      /// <summary>
      /// Station step, in alignment units, added to a station in ValidatingStationTextBox to get a
      /// second alignment point and so the alignment's direction at that station.
      /// </summary>
      public static double delta = 0.1;

	   /// <summary>
	   /// Create scale to set distance between two parallel lines.
	   /// </summary>
      public static double Scale = 20;
   
		/// <summary>
		/// Find relative alignment
		/// </summary>
		/// <returns></returns>
      public static AeccAlignment FindRelativeAlignment()
      {
         // Searches siteless alignments first, then the alignments of every site, and returns the
         // first one whose COM ObjectID equals the managed id of the corridor's first baseline
         // alignment, read as a 64-bit pointer value. Only baseline 0 is ever considered, and
         // corridor must already be set or the Baselines access throws.
         for (int i = 0; i < C13NApplication.AeccXDocument.AlignmentsSiteless.Count; ++i)
         {
            if (corridor.Baselines[0].AlignmentId.OldIdPtr.ToInt64() 
               == C13NApplication.AeccXDocument.AlignmentsSiteless.Item(i).ObjectID)
            {
               // The match is stored in current_alignment as well as returned; LineToStation,
               // ConstructCorridorBoundary and the station methods read that field, not a return
               // value.
               current_alignment = C13NApplication.AeccXDocument.AlignmentsSiteless.Item(i);
               return C13NApplication.AeccXDocument.AlignmentsSiteless.Item(i);
            }
         }

         for (int i = 0; i < C13NApplication.AeccXDocument.Sites.Count; ++i)
         {
            AeccSite s = C13NApplication.AeccXDocument.Sites.Item(i);
            for (int j = 0; j < s.Alignments.Count; ++j)
            {
               if (corridor.Baselines[0].AlignmentId.OldIdPtr.ToInt64() == s.Alignments.Item(j).ObjectID)
               {
                  current_alignment = s.Alignments.Item(j);
                  return s.Alignments.Item(j);
               }
            }
         }

         // With no match, current_alignment keeps whatever it held before, which may be null or
         // the alignment of an earlier corridor.
         return null;
      }

		///<summary>
		/// Validating the corridor and the view frame to see if any selected alignment
		/// comprises both the corridor and the view frame. If there is one alignment
		/// then we get the alignment for future use and return true, otherwise return false.
		///</summary>
      public static bool ValidateCorridorAndViewframe()
      {
         // Only the side effect on current_alignment is used here; the return value is dropped.
         FindRelativeAlignment();
         // COM AddLightWeightPolyline takes a flat array of x, y pairs, so a four-vertex frame
         // gives eight doubles.
         double[] contour_points = new double[viewframe.NumberOfVertices * 2];
         int j = 0;

         for (int i = 0; i < viewframe.NumberOfVertices; ++i)
         {
            contour_points[j++] = viewframe.GetPoint2dAt(i).X;
            contour_points[j++] = viewframe.GetPoint2dAt(i).Y;
         }

         // A hidden closed COM copy of the frame is made so it can be intersected with the
         // alignment's COM polyline; it is erased as soon as the result is known.
         AcadLWPolyline c = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLightWeightPolyline(contour_points);
         c.Visible = false;
         c.Closed = true;
         // The result is a flat array of x, y, z triples, one per crossing, with neither curve
         // extended. An empty array means the alignment never crosses the frame outline, which is
         // also true when the alignment lies wholly inside the frame, so that case returns false
         // as well.
         double[] p = (double[])(((AcadLWPolyline)current_alignment.GetLWPolyline()).IntersectWith(c, AcExtendOption.acExtendNone));
         c.Erase();

         if (p.Length == 0)
         {
            return false;
         }
         else
         {
            return true;
         }
      }
      #region viewframe
      #region control bStartPointOfCurrentAlignmentInViewframe
      public static void SetStartPointOfCurrentAlignmentInViewframe()
      {
         double x, y;
         // PointLocation at the starting station with offset 0 gives the alignment's first point.
         // The flag then depends on PointInViewframe, so SetRotateViewframeAndRotationAngle must
         // already have run for the current frame.
         current_alignment.PointLocation(current_alignment.StartingStation, 0, out x, out y);
         Point3d p = new Point3d(x, y, 0);
         bStartPointOfCurrentAlignmentInViewframe = PointInViewframe(p);
      }
      #endregion control bStartPointOfCurrentAlignmentInViewframe 
      #region control l1 and l2
      #region change the form of one viewframe
      /// <summary>
      /// Returns the station where the line crosses current_alignment, or Utilities.trash_data when
      /// it does not cross; callers test for that value with != before using a station. Only the
      /// first crossing counts, so a line cutting a curved alignment twice yields the station of
      /// whichever crossing COM reports first.
      /// </summary>
      public static double LineToStation(Line line)
		{
			double station = 0.0;
			double offset = 0.0;

         // Both ends are flattened to Z = 0 so the crossing is found in plan and is not missed
         // because of elevation.
         Point3d p1 = new Point3d(line.StartPoint.X, line.StartPoint.Y, 0);
         Point3d p2 = new Point3d(line.EndPoint.X, line.EndPoint.Y, 0);
         Line l = new Line(p1, p2);

         // A COM twin of the flattened line is needed because the intersection is run against the
         // alignment's COM polyline; it is deleted right after.
         AcadLine line_temp = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(((Double[])l.StartPoint.ToArray()), ((Double[])l.EndPoint.ToArray()));
         
			double[] p = (double[])(((AcadLWPolyline)current_alignment.GetLWPolyline()).IntersectWith(line_temp, AcExtendOption.acExtendNone));
			line_temp.Delete();

			// Each crossing takes three doubles, so more than two values means at least one
			// crossing, with p[0] and p[1] as its x and y.
			if (p.Length > 2)
			{
				// StationOffset turns the crossing point into a station; the offset it gives back
				// is not used.
				current_alignment.StationOffset(p[0], p[1], ref station, ref offset);
			}
			else
			{
				station = Utilities.trash_data;
			}

			return station;
		}

		/// <summary>
		/// The four frame sides, made by FindLongAndShortSidesForViewframe as separate hidden lines
		/// in model space. FindL1AndL2ForViewframe picks matchlines among them, the trim-region
		/// tests take ray directions from them, and CreateOnePlan skips them by id.
		/// </summary>
		public static Line viewframe_long_side1 = null;
		public static Line viewframe_long_side2 = null;
		public static Line viewframe_short_side1 = null;
		public static Line viewframe_short_side2 = null;

		/// <summary>
		/// Construct the viewframe_long_side1, viewframe_long_side2, viewframe_short_side1 and viewframe_short_side2.
		/// </summary>
      public static void FindLongAndShortSidesForViewframe()
      {
         // Needs a frame of at least four vertices in order around the rectangle. Example:
         // vertices (0,0), (100,0), (100,60), (0,60) give line1 length 100 and line2 length 60, so
         // the long sides are 0-1 and 2-3 and the short sides 1-2 and 3-0. Equal lengths also take
         // this first branch.
         Line line1 = new Line(viewframe.GetPoint3dAt(0), viewframe.GetPoint3dAt(1));
         Line line2 = new Line(viewframe.GetPoint3dAt(1), viewframe.GetPoint3dAt(2));
         
			if (line1.Length >= line2.Length)
			{
				viewframe_long_side1 = line1;
				viewframe_short_side1 = line2;
				viewframe_long_side2 = new Line(viewframe.GetPoint3dAt(2), viewframe.GetPoint3dAt(3));
				viewframe_short_side2 = new Line(viewframe.GetPoint3dAt(3), viewframe.GetPoint3dAt(0));
			}
			else
			{
				// When edge 1-2 is longer, the long sides become 1-2 and 3-0 and the short sides
				// 0-1 and 2-3, so each pair is still made of opposite edges.
				viewframe_long_side1 = line2;
				viewframe_short_side1 = line1;
				viewframe_long_side2 = new Line(viewframe.GetPoint3dAt(3), viewframe.GetPoint3dAt(0));
				viewframe_short_side2 = new Line(viewframe.GetPoint3dAt(2), viewframe.GetPoint3dAt(3));
			}

			// Hidden so they do not show. Appending them gives them ObjectIds, which CreateOnePlan
			// needs to recognise and skip them while it scans the current space.
			viewframe_long_side1.Visible = false;
			viewframe_short_side1.Visible = false;
			viewframe_long_side2.Visible = false;
			viewframe_short_side2.Visible = false;

			Database db = HostApplicationServices.WorkingDatabase;
			Transaction trans = db.TransactionManager.StartTransaction();

			Autodesk.AutoCAD.ApplicationServices.DocumentLock acLckDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
			BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
			BlockTableRecord ms = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

			ms.AppendEntity(viewframe_long_side1);
			trans.AddNewlyCreatedDBObject(viewframe_long_side1, true);

			ms.AppendEntity(viewframe_short_side1);
			trans.AddNewlyCreatedDBObject(viewframe_short_side1, true);

			ms.AppendEntity(viewframe_long_side2);
			trans.AddNewlyCreatedDBObject(viewframe_long_side2, true);

			ms.AppendEntity(viewframe_short_side2);
			trans.AddNewlyCreatedDBObject(viewframe_short_side2, true);

			trans.Commit();
			trans.Dispose();
			acLckDoc.Dispose();
      }

		/// <summary>
		/// Find l1 and l2 among the viewframe sides by the stations where they cross the current alignment.
		///
		/// current_alignment should be firstly initialized
		/// </summary>
      public static void FindL1AndL2ForViewframe()
      {
         // Each side gets its station or trash_data. The branches below take the first two
         // crossing sides in the order long1, long2, short1, short2 and give l1 to the one with
         // the lower station. Example: long1 at 1200, long2 not crossing, short1 at 1150: 1200 <
         // 1150 fails, so l1 = short1 and l2 = long1. Equal stations also fall into the else
         // branch.
         double station1_temp = LineToStation(viewframe_long_side1);
         double station2_temp = LineToStation(viewframe_long_side2);
         double station3_temp = LineToStation(viewframe_short_side1);
         double station4_temp = LineToStation(viewframe_short_side2);

		   if (station1_temp != Utilities.trash_data)
		   {
			   if (station2_temp != Utilities.trash_data)
				{
					if (station1_temp < station2_temp)
					{
						l1 = viewframe_long_side1;
						l2 = viewframe_long_side2;
						return;
					}
					else
					{
						l1 = viewframe_long_side2;
						l2 = viewframe_long_side1;
						return;
					}
				}
				else if (station3_temp != Utilities.trash_data)
				{
					if (station1_temp < station3_temp)
				   {
						l1 = viewframe_long_side1;
						l2 = viewframe_short_side1;
						return;
				   }
				   else
				   {
						l1 = viewframe_short_side1;
						l2 = viewframe_long_side1;
						return;
				   }
				}
				else if (station4_temp != Utilities.trash_data)
				{
					if (station1_temp < station4_temp)
				   {
						l1 = viewframe_long_side1;
						l2 = viewframe_short_side2;
						return;
				   }
				   else
				   {
						l1 = viewframe_short_side2;
						l2 = viewframe_long_side1;
						return;
				   }
				}
				else if (bStartPointOfCurrentAlignmentInViewframe)
				{
				   l1 = null;
				   l2 = viewframe_long_side1;
					return;
				}
				else
				{
					l1 = viewframe_long_side1;
					l2 = null;
					return;
				}
			}
			else if (station2_temp != Utilities.trash_data)
			{
				if (station3_temp != Utilities.trash_data)
				{
					if (station2_temp < station3_temp)
				   {
						l1 = viewframe_long_side2;
						l2 = viewframe_short_side1;
						return;
				   }
				   else
				   {
				      l1 = viewframe_short_side1;
						l2 = viewframe_long_side2;
						return;
				   }
				}
				else if (station4_temp != Utilities.trash_data)
				{
					if (station2_temp < station4_temp)
				   {
						l1 = viewframe_long_side2;
						l2 = viewframe_short_side2;
						return;
				   }
				   else
				   {
						l1 = viewframe_short_side2;
						l2 = viewframe_long_side2;
						return;
				   }
				}
				else if (bStartPointOfCurrentAlignmentInViewframe)
				{
				   l1 = null;
				   l2 = viewframe_long_side2;
					return;
				}
				else
				{
				   l1 = viewframe_long_side2;
				   l2 = null;
					return;
				}
			}
			else if (station3_temp != Utilities.trash_data)
			{
				if (station4_temp != Utilities.trash_data)
				{
					if (station3_temp < station4_temp)
				   {
						l1 = viewframe_short_side1;
						l2 = viewframe_short_side2;
						return;
				   }
				   else
				   {
						l1 = viewframe_short_side2;
						l2 = viewframe_short_side1;
						return;
				   }
				}
				else if (bStartPointOfCurrentAlignmentInViewframe)
				{
				   l1 = null;
				   l2 = viewframe_short_side1;
					return;
				}
				else
				{
				   l1 = viewframe_short_side1;
				   l2 = null;
					return;
				}
			}
			else if (station4_temp != Utilities.trash_data)
			{
				if (bStartPointOfCurrentAlignmentInViewframe)
				{
				   l1 = null;
				   l2 = viewframe_short_side2;
					return;
				}
				else
				{
					l1 = viewframe_short_side2;
					l2 = null;
					return;
				}
			}
			else
			{
				// No side crosses, so both matchlines are cleared.
				// ConstructClosedCorridorBoundaryPolyline later replaces null matchlines with
				// lines across the ends of the boundary polylines.
				l1 = null;
				l2 = null;
				return;
			}
      }
      #endregion change the form of one viewframe
      #endregion control l1 and l2
      #region viewframe
      #region cut Surface For Viewframe (Corridor, Alignment ...)
      /// <summary>
      /// Cut Surface For Viewframe
      /// </summary>
      /// <param name="surface">surface</param>
      /// <param name="coll">coll</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutSurfaceForViewframe(ref Autodesk.Civil.DatabaseServices.Surface surface, ref DBObjectCollection coll, ref BlockTableRecord btr, ref Transaction trans)
      {
         // The surface's explosion is read as a block reference in coll[0], and the cast throws if
         // it is anything else. That block's explosion is written back into the same coll, and
         // each piece is clipped according to its exact type.
         surface.Explode(coll);
         if (coll.Count > 0)
         {
            BlockReference b = (BlockReference)coll[0];
            coll.Clear();
            b.Explode(coll);
            for (int i = 0; i < coll.Count; ++i)
            {
               // GetType equality matches exact types only, so subclasses of these types fall
               // through to the message.
               if (coll[i].GetType() == typeof(Line))
               {
                  Line line_temp = (Line)coll[i];
                  CutLineForViewframe(ref line_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(Polyline))
               {
                  Polyline polyline_temp = (Polyline)coll[i];
                  CutPolylineForViewframe(ref polyline_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(Polyline3d))
               {
                  Polyline3d polyline3d_temp = (Polyline3d)coll[i];
                  CutPolyline3dForViewframe(ref polyline3d_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(Face))
               {
                  Face face_temp = (Face)coll[i];
                  CutFaceForViewframe(ref face_temp, ref btr, ref trans);
               }
               else
               {
                  C13NApplication.ActiveAcadEditor.WriteMessage("Surface contatins other entities.");
               }
            }
         }         
         // The surface is erased whether or not anything was extracted. coll is cleared because
         // CreateOnePlan passes one shared collection for reuse.
         surface.Erase();
         coll.Clear();
      }

      /// <summary>
      /// Cut Alignment For Viewframe - Entities contained by aligment might be: Line, RasedCurve, Arc ...
      /// </summary>
      /// <param name="alignment">alignment</param>
      /// <param name="coll">coll</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutAlignmentForViewframe(ref Autodesk.Civil.DatabaseServices.Alignment alignment, ref DBObjectCollection coll, ref BlockTableRecord btr, ref Transaction trans)
      {
         // The alignment explodes into items collected in temp. Each item is cast to
         // BlockReference, which throws for any other type, and exploded into coll. Its pieces are
         // clipped, and coll is cleared before the next item so no piece is handled twice.
         DBObjectCollection temp = new DBObjectCollection();
         alignment.Explode(temp);
         coll.Clear();
         
         for (int j = 0; j < temp.Count; ++j)
         {
            BlockReference b = (BlockReference)temp[j];
            b.Explode(coll);
            // Pieces are sent on by exact type. DBText pieces are skipped and never reach the
            // drawing, while lines, polylines, arcs, MText and faces go to their cut methods.
            for (int i = 0; i < coll.Count; ++i)
            {
               if (coll[i].GetType() == typeof(Line))
               {
                  Line line_temp = (Line)coll[i];
                  CutLineForViewframe(ref line_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(Polyline))
               {
                  Polyline polyline_temp = (Polyline)coll[i];
                  CutPolylineForViewframe(ref polyline_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(Arc))
               {
                  Arc arc_temp = (Arc)coll[i];
                  CutArcForViewframe(ref arc_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(DBText))
               {
               }
               else if (coll[i].GetType() == typeof(MText))
               {
                  MText mtext_temp = (MText)coll[i];
                  CutMTextForViewframe(ref mtext_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(Face))
               {
                  Face face = (Face)coll[i];
                  CutFaceForViewframe(ref face, ref btr, ref trans);
               }
               else
               {
                  C13NApplication.ActiveAcadEditor.WriteMessage("Alignment contains other entities!");
               }
            }

            coll.Clear();
         }
         
         // The alignment entity itself is erased after its pieces have been clipped.
         alignment.Erase();
         coll.Clear();
      }
      #endregion cut Surface For Viewframe (Corridor, Alignment ...)
      #region cut Face For Viewframe
      /// <summary>
      /// Keeps a face only when every vertex tests inside the frame. Vertices are read with indices
      /// 0, 1, 2 and so on until one is outside or GetVertexAt throws, and the throw is the only
      /// way the loop ends for a face that is wholly inside. A face that is partly outside is
      /// neither clipped nor erased, and false is returned.
      /// </summary>
      public static bool CutFaceForViewframe(ref Face face, ref BlockTableRecord btr, ref Transaction trans)
      {
         bool all_in = true;
         short i = 0;
         while (true)
         {
            try
            {
               if (!PointInViewframe(face.GetVertexAt(i)))
               {
                  all_in = false;
                  break;
               }
            }
            catch (Exception)
            {
               break;
            }
            ++i;
         }

         if (all_in)
         {
            try
            {
               // Exceptions from appending are ignored and true is still returned; faces handed
               // over by CreateOnePlan are already in the current space.
               btr.AppendEntity(face);
               trans.AddNewlyCreatedDBObject(face, true);
            }
            catch (Exception)
            {

            }
            return true;
         }
         else
         {
            return false;
         }
      }
      #endregion cut Face For Viewframe
      #region cut MText For Viewframe
      public static bool CutMTextForViewframe(ref MText mtext, ref BlockTableRecord btr, ref Transaction trans)
      {
         // Only the location point decides. Text whose location is inside is kept whole even if
         // its body reaches past the frame; text whose location is outside is erased.
         bool flag = PointInViewframe(mtext.Location);
         if (flag)
         {
            try
            {
               btr.AppendEntity(mtext);
               trans.AddNewlyCreatedDBObject(mtext, true);
            }
            catch (Exception)
            {

            }
            return true;
         }
         else
         {
            try
            {
               mtext.Erase();
               return false;
            }
            catch (Exception)
            {

            }
         }
		 // Reached only when the erase throws; the result is false in that case too.
		 return false;
      }
      #endregion cut MText For Viewframe
      #region cut Polyline3d For Viewframe
      /// <summary>
      /// With no crossing of the frame, the curve is projected along +Z onto the frame's plane and
      /// only its start point is tested. Inside, the curve is appended; outside, false is returned
      /// and the curve is left as it is. True is also returned when projecting or appending throws.
      /// </summary>
      public static bool CutPolyline3dForViewframe(ref Polyline3d polyline3d, ref BlockTableRecord btr, ref Transaction trans)
      {
         Point3dCollection points = new Point3dCollection();
         polyline3d.IntersectWith(viewframe, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero); 

         if (points.Count == 0)
         {
            try
            {
               Curve curve = polyline3d.GetProjectedCurve(viewframe.GetPlane(), new Vector3d(0, 0, 1));
               bool flag = PointInViewframe(curve.StartPoint);
               if (flag)
               {
                  btr.AppendEntity(polyline3d);
                  trans.AddNewlyCreatedDBObject(polyline3d, true);
               }
               else return false;
            }
            catch (Exception)
            {

            }
            return true;
         }
         // When the 3D polyline crosses the frame it is exploded and its lines and arcs are
         // clipped one by one; the 3D polyline itself is not erased here.
         DBObjectCollection coll = new DBObjectCollection();
         polyline3d.Explode(coll);
         for (int i = 0; i < coll.Count; ++i)
         {
            if (coll[i].GetType() == typeof(Line))
            {
               Line line_temp = (Line)coll[i];
               CutLineForViewframe(ref line_temp, ref btr, ref trans);
            }
            else if (coll[i].GetType() == typeof(Arc))
            {
               Arc arc_temp = (Arc)coll[i];
               CutArcForViewframe(ref arc_temp, ref btr, ref trans);
            }
            else
            {
               C13NApplication.ActiveAcadEditor.WriteMessage(coll[i].GetType().ToString());
            }
         }
         return true;
      }
      #endregion cut Polyline3d For Viewframe
      #region cut DBText For ViewFrame
      /// <summary>
      /// Only the position point decides. Text outside is erased; text inside is not appended,
      /// because the callers pass text that is already in the current space.
      /// </summary>
      public static bool CutDBTextForViewFrame(ref DBText dbtext, ref BlockTableRecord btr, ref Transaction trans)
      {
         if (!PointInViewframe(dbtext.Position))
         {
            try
            {
               dbtext.Erase();
            }
            catch (Exception)
            {
               
            }
            return false;
         }
         return true;
      }
      #endregion cut DBText For ViewFrame
      #region trim corridor
      /// <summary>
      /// Trim Corridor. Lines inside the closed corridor boundary stay, lines outside are erased,
      /// lines crossing the boundary are cut at l1 or l2.
      /// </summary>
      /// <param name="line">Line</param>
      public static void TrimCorridor(ref Line line)
      {
         // A line that crosses the boundary has its outside end replaced by its crossing with a
         // matchline. Example: start inside, end outside, l1 met at P and l2 not met, so the end
         // becomes P. A line meeting l1 once and l2 at least once becomes the segment from the l1
         // crossing to the first l2 crossing. If neither matchline is met exactly once, the line
         // is left unchanged.
         Point3dCollection points1 = new Point3dCollection();
         Point3dCollection points2 = new Point3dCollection();
         if (IsPointInClosedCorridorBoundary(line.StartPoint) &&
             IsPointInClosedCorridorBoundary(line.EndPoint))
         {
            return;
         }

         if (!IsPointInClosedCorridorBoundary(line.StartPoint) &&
             !IsPointInClosedCorridorBoundary(line.EndPoint))
         {
            try
            {
               line.Erase();
            }
            catch (Exception)
            {

            }
            return;
         }

         // Either matchline may be null when this is called directly. From CreateOnePlan both are
         // set, because ConstructClosedCorridorBoundaryPolyline replaces null ones.
         if (l1 != null)
         {
            l1.IntersectWith(line, Intersect.OnBothOperands, viewframe.GetPlane(), points1, IntPtr.Zero, IntPtr.Zero);
         }
         if (l2 != null)
         {
            l2.IntersectWith(line, Intersect.OnBothOperands, viewframe.GetPlane(), points2, IntPtr.Zero, IntPtr.Zero);
         }

         if (points1.Count == 1)
         {
            if (points2.Count == 0)
            {
               if (IsPointInClosedCorridorBoundary(line.StartPoint))
               {
                  line.EndPoint = points1[0];
               }
               else
               {
                  line.StartPoint = points1[0];
               }
            }
            else
            {
               line.StartPoint = points1[0];
               line.EndPoint = points2[0];
            }
         }
         else if (points2.Count == 1)
         {
            if (IsPointInClosedCorridorBoundary(line.StartPoint))
            {
               line.EndPoint = points2[0];
            }
            else
            {
               line.StartPoint = points2[0];
            }
         }
      }
      #endregion trim corridor
      #region cut Line For L1
      /// <summary>
      /// Cut Line For L1. if point in l1 trim region.
      /// </summary>
      /// <param name="line">Line</param>
      public static void CutLineForL1(ref Line line)
      {
         // Needs l1 to be non-null. A line that does not cross l1 is erased only when both ends
         // lie in the l1 trim region. For a crossing line, the end inside the region moves to the
         // first crossing and keeps its own Z, so the part outside the region remains.
         Point3d new_point3d;
         Point3dCollection points = new Point3dCollection();
         l1.IntersectWith(line, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
         if (points.Count == 0)
         {
            if (IsPointInL1TrimRegion(line.StartPoint) &&
                IsPointInL1TrimRegion(line.EndPoint))
            {
               try
               {
                  line.Erase();
               }
               catch (Exception)
               {

               }
            }
         }
         else
         {
            if (IsPointInL1TrimRegion(line.StartPoint))
            {
               new_point3d = new Point3d(points[0].X, points[0].Y, line.StartPoint.Z);
               line.StartPoint = new_point3d;
            }
            else
            {
               new_point3d = new Point3d(points[0].X, points[0].Y, line.EndPoint.Z);
               line.EndPoint = new_point3d;
            }
         }
      }
      #endregion cut Line For L1
      #region construct Corridor boundary
      /// <summary>
      /// For each sorted station of the baseline, find the feature line points with the minimum and
      /// the maximum offset and add the two polylines for the left and right side of the corridor.
      /// </summary>
      public static void ConstructCorridorBoundary()
      {
         // Builds one record per sorted station of baseline 0, holding the feature-line points
         // with the most negative and the most positive offsets from current_alignment. Stations
         // are matched by exact double equality. The scan over a feature line's points stops at
         // the first point past the station, so the points are relied on to be in rising station
         // order.
         double station = 0.0;
         double offset = 0.0;
         double temp = 0.0;
         bool contains = false;
         Baseline baseline = corridor.Baselines[0];
         BaselineFeatureLines s = baseline.MainBaselineFeatureLines;
         ArrayList list = new ArrayList();

         // SortedStations() is called again on each pass. Records come out in the order of these
         // stations, and that is the order in which AddCorridorBoundaryPolyline joins them.
         for (int j = 0; j < baseline.SortedStations().Length; ++j)
         {
            temp = baseline.SortedStations()[j];
            for (int i = 0; i < s.FeatureLineCollectionMap.Count; ++i)
            {
               FeatureLineCollection f = s.FeatureLineCollectionMap[i];
               for (int m = 0; m < f.Count; ++m)
               {
                  CorridorFeatureLine cf = f[m];
                  for (int n = 0; n < cf.FeatureLinePoints.Count; ++n)
                  {
                     if (cf.FeatureLinePoints[n].Station == temp)
                     {
                        current_alignment.StationOffset(cf.FeatureLinePoints[n].XYZ.X, cf.FeatureLinePoints[n].XYZ.Y, ref station, ref offset);
                        int p = 0;
                        contains = false;
                        // Looks for this station's record; other records are skipped with
                        // continue. Offsets above 0 update the max side and offsets of 0 or below
                        // update the min side, and only when they extend it. Example at one
                        // station with offsets in the order -5, 3, -8, 6: the record starts with
                        // min -5 and max 0, then 3 sets max, -8 sets min and 6 sets max, ending at
                        // -8 and 6.
                        for (p = 0; p < list.Count; ++p)
                        {
                           if (((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)list[p]).Station == temp)
                           {
                              contains = true;
                           }
                           else
                           {
                              continue;
                           }

                           if ((offset > 0) && (offset > ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)list[p]).MaxOffset))
                           {
                              ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)list[p]).MaxOffset = offset;
                              ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)list[p]).MaxPoint3d = new Point3d(cf.FeatureLinePoints[n].XYZ.X, cf.FeatureLinePoints[n].XYZ.Y, 0);
                              break;
                           }
                           else if ((offset <= 0) && (offset < ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)list[p]).MinOffset))
                           {
                              ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)list[p]).MinOffset = offset;
                              ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)list[p]).MinPoint3d = new Point3d(cf.FeatureLinePoints[n].XYZ.X, cf.FeatureLinePoints[n].XYZ.Y, 0);
                              break;
                           }
                        }
                        if (contains == false)
                        {
                           // A new entry has only one side filled. The other side is the
                           // alignment's point at the station, with offset 0, until a point on
                           // that side is found; with none, the boundary runs along the alignment.
                           double x, y;
                           current_alignment.PointLocation(temp, 0, out x, out y);
                           list.Add(new Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d(temp, (offset > 0) ? 0 : offset, 
																										(offset > 0) ? offset : 0, 
																										(offset > 0) ? (new Point3d(x, y, 0)) : (new Point3d(cf.FeatureLinePoints[n].XYZ.X, cf.FeatureLinePoints[n].XYZ.Y, 0)),
																										(offset > 0) ? (new Point3d(cf.FeatureLinePoints[n].XYZ.X, cf.FeatureLinePoints[n].XYZ.Y, 0)) : (new Point3d(x, y, 0))));
                           break;
                        }
                     }
                     else if (cf.FeatureLinePoints[n].Station > temp)
                     {
                        break;
                     }
                  }
               }
            }
         }

         AddCorridorBoundaryPolyline(list);
      }

      /// <summary>
      /// Holds a COM lightweight polyline together with its 64-bit object id;
      /// AddCorridorBoundaryPolyline builds one for each boundary polyline it creates.
      /// </summary>
      public class acadpolyline_id
      {
         private AcadLWPolyline acadpolyline;
         private long id;

         public acadpolyline_id(AcadLWPolyline polyline, long Id)
         {
            acadpolyline = polyline;
            id = Id;
         }

         public AcadLWPolyline Polyline
         {
            get
            {
               return acadpolyline;
            }
            set
            {
               acadpolyline = value;
            }
         }

         public long polylineid
         {
            get
            {
               return id;
            }
            set
            {
               id = value;
            }
         }
      };

      /// <summary>
      /// One station with its extreme left and right offsets and the plan points at them, stored
      /// with Z = 0. CompareTo orders records by Station alone, so two records at the same station
      /// compare equal whatever their offsets.
      /// </summary>
      public class Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d : IComparable
      {
         private double station;
         private double min_offset;
         private double max_offset;
         private Point3d min_point3d;
         private Point3d max_point3d;

         public Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d(double Station, double MinOffset, double MaxOffset, Point3d MinPoint3d, Point3d MaxPoint3d)
         {
            this.Station = Station;
            this.MinOffset = MinOffset;
            this.MaxOffset = MaxOffset;
            this.MinPoint3d = MinPoint3d;
            this.MaxPoint3d = MaxPoint3d;
         }

         public double Station
         {
            get
            {
               return station;
            }
            set
            {
               station = value;
            }
         }

         public double MinOffset
         {
            get
            {
               return min_offset;
            }
            set
            {
               min_offset = value;
            }
         }

         public double MaxOffset
         {
            get
            {
               return max_offset;
            }
            set
            {
               max_offset = value;
            }
         }

         public Point3d MinPoint3d
         {
            get
            {
               return min_point3d;
            }
            set
            {
               min_point3d = value;
            }
         }

         public Point3d MaxPoint3d
         {
            get
            {
               return max_point3d;
            }
            set
            {
               max_point3d = value;
            }
         }

         // Must implement Icomparable
         public int CompareTo(object obj)
         {
            if (obj is Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)
            {
               Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d temp = (Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)obj;

               return this.Station.CompareTo(temp.Station);
            }
            else
            {
               // Comparing with any other type throws ArgumentException, so sorting a list that
               // mixes types throws.
               throw new ArgumentException("object is not a Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d!");
            }
         }
      };

      /// <summary>
      /// Writes the min and max points of each record as x, y pairs, so three records give two
      /// arrays of six doubles and two three-vertex polylines on the corridor boundary layer. Each
      /// COM polyline is then opened through the managed API, and the resulting Polyline stays in
      /// MinPolyline or MaxPolyline after the transaction ends.
      /// </summary>
      public static void AddCorridorBoundaryPolyline(System.Collections.ArrayList Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array)
      {
         double[] min_points = new double[Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array.Count * 2];
         double[] max_points = new double[Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array.Count * 2];
         int i = 0;
         int j = 0;

         for (i = 0, j = 0; i < Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array.Count; ++i, j += 2)
         {
            min_points[j] = ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array[i]).MinPoint3d.X;
            min_points[j + 1] = ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array[i]).MinPoint3d.Y;
            max_points[j] = ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array[i]).MaxPoint3d.X;
            max_points[j + 1] = ((Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d)Station_MinOffset_MaxOffset_MinPoint3d_MaxPoint3d_Array[i]).MaxPoint3d.Y;
         }


			// The layer named here is created by AddExtraLayers.
			AcadLWPolyline line = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLightWeightPolyline(min_points);
         line.Layer = Resources.NameCorridorBoundaryLayer;
         acadpolyline_id id = new acadpolyline_id(line, line.ObjectID);

         Database db = HostApplicationServices.WorkingDatabase;
         Transaction trans = db.TransactionManager.StartTransaction();

         try
         {
            // The COM ObjectID becomes a managed ObjectId by wrapping it in an IntPtr; the same
            // bridge is used wherever this class opens a COM entity in a transaction. On failure
            // the error is written to the editor and MinPolyline keeps its old value.
            ObjectId polyline_id = new ObjectId(new System.IntPtr((long)line.ObjectID));
            MinPolyline = (Polyline)trans.GetObject(polyline_id, OpenMode.ForWrite);

            trans.Commit();
         }
         catch (Exception ex)
         {
            C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
         }
         finally
         {
            trans.Dispose();
         }

			line = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLightWeightPolyline(max_points);
         line.Layer = Resources.NameCorridorBoundaryLayer;
         id = new acadpolyline_id(line, line.ObjectID);

         db = HostApplicationServices.WorkingDatabase;
         trans = db.TransactionManager.StartTransaction();

         try
         {
            ObjectId polyline_id = new ObjectId(new System.IntPtr((long)line.ObjectID));
            MaxPolyline = (Polyline)trans.GetObject(polyline_id, OpenMode.ForWrite);

            trans.Commit();
         }
         catch (Exception ex)
         {
            C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
         }
         finally
         {
            trans.Dispose();
         }
      }

      /// <summary>
      /// Closed corridor boundary
      /// </summary>
      public static Polyline closed_boundary_polyline = null;


      /// <summary>
      /// The two matchlines of the current viewframe, l1 has the lower station
      /// </summary>
      public static Line l1 = null;
      /// <summary>
      /// Set by FindL1AndL2ForViewframe, FindTwoMatchlinesForCurrentViewframe and SetL1 or SetL2,
      /// or created by ConstructClosedCorridorBoundaryPolyline when null. Null means the frame has
      /// no matchline on that side.
      /// </summary>
      public static Line l2 = null;

      /// <summary>
      /// Set Region Points
      /// </summary>
      /// <param name="points">points</param>
      public static void SetRegionPoints(ref double[] points, Point3d point1, Point3d point2, Point3d point3, Point3d point4)
      {
         // points must have room for eight doubles, the x and y of four corners; Z values are
         // dropped.
         points[0] = point1.X;
         points[1] = point1.Y;
         points[2] = point2.X;
         points[3] = point2.Y;
         points[4] = point3.X;
         points[5] = point3.Y;
         points[6] = point4.X;
         points[7] = point4.Y;
      }

      /// <summary>
      /// Set Triangle Points
      /// </summary>
      /// <param name="points">points</param>
      public static void SetTrianglePoints(ref double[] points, Point3d point1, Point3d point2, Point3d point3)
      {
         // points must have room for six doubles, the x and y of three corners; Z values are
         // dropped.
         points[0] = point1.X;
         points[1] = point1.Y;
         points[2] = point2.X;
         points[3] = point2.Y;
         points[4] = point3.X;
         points[5] = point3.Y;
      }

		/// <summary>
		/// Judging whether point3d lies within the l2 trim area. unit is meter.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
      public static bool IsPointInL2TrimRegion(Point3d point)
      {
         // A point is in the l2 trim region when a ray from it, as long as long_side1, meets l2
         // exactly once. The ray starts along -X and is rotated by a side's angle plus pi, which
         // leaves it pointing in the direction of that side. That side is long_side2 when l2 meets
         // long_side1 in one point, and short_side2 otherwise. The result is false when l2 is
         // null.
         if(l2 != null)
         {
            Point3dCollection points = new Point3dCollection();
            Point3dCollection point2s = new Point3dCollection();

				AcadLine line = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(new Double[] { point.X, point.Y, 0 }, new Double[] { point.X - viewframe_long_side1.Length, point.Y, 0 });
				l2.IntersectWith(viewframe_long_side1, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				if(points.Count == 1)
				{
					// Example: a long_side2 running from (100,60) to (0,60) has angle pi, so the
					// ray is rotated by 2 pi and still points along -X.
					line.Rotate((Double[])point.ToArray(), viewframe_long_side2.Angle + Math.PI);
				}
				else
				{
					line.Rotate((Double[])point.ToArray(), viewframe_short_side2.Angle + Math.PI);
				}
            // points is reused for the ray test, so the result of the side test is cleared first.
            points.Clear();

				// A managed copy of the COM ray is made for the managed IntersectWith. The copy is
				// never added to the database, and the COM ray is erased.
				Line line_temp = new Line(new Point3d((Double[])line.StartPoint), new Point3d((Double[])line.EndPoint));
				line_temp.IntersectWith(l2, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				line.Erase();
            if (points.Count == 1)
            {
               return true;
            }
            else
            {
               return false;
            }
         }
         else
            return false;
      }

		/// <summary>
		/// Judging whether a point3d lies within the l1 trim area, unit is meter.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
      public static bool IsPointInL1TrimRegion(Point3d point)
      {
         // Mirror of the l2 test: the ray starts along +X and is rotated by the plain angle of
         // long_side1 or short_side1, so it points along that side. Example: a long_side1 from
         // (0,0) to (100,0) has angle 0, so the ray stays along +X. The result is false when l1 is
         // null.
         if(l1 != null)
         {
            Point3dCollection points = new Point3dCollection();
            Point3dCollection point2s = new Point3dCollection();

				AcadLine line = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(new Double[] { point.X, point.Y, 0 }, new Double[] { point.X + viewframe_long_side1.Length, point.Y, 0 });
				l1.IntersectWith(viewframe_long_side1, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				if (points.Count == 1)
				{
					line.Rotate((Double[])point.ToArray(), viewframe_long_side1.Angle);
				}
				else
				{
					line.Rotate((Double[])point.ToArray(), viewframe_short_side1.Angle);
				}
            points.Clear();

				Line line_temp = new Line(new Point3d((Double[])line.StartPoint), new Point3d((Double[])line.EndPoint));
				line_temp.IntersectWith(l1, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				line.Erase();
            if (points.Count == 1)
            {
               return true;
            }
            else
            {
               return false;
            }
         }
         else
            return false;
      }
		#region cut line for l2
		/// <summary>
		/// Cut Line For L2
		/// </summary>
		/// <param name="line">Line</param>
		public static void CutLineForL2(ref Line line)
		{
			// Same rules as CutLineForL1, applied to l2 and its trim region; l2 must be set.
			Point3d new_point3d;
			Point3dCollection points = new Point3dCollection();
			l2.IntersectWith(line, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
			if (points.Count == 0)
			{
				if (IsPointInL2TrimRegion(line.StartPoint) &&
					 IsPointInL2TrimRegion(line.EndPoint))
				{
					try
					{
						line.Erase();
					}
					catch (Exception)
					{

					}
				}
			}
			else
			{
				if (IsPointInL2TrimRegion(line.StartPoint))
				{
					new_point3d = new Point3d(points[0].X, points[0].Y, line.StartPoint.Z);
					line.StartPoint = new_point3d;
				}
				else
				{
					new_point3d = new Point3d(points[0].X, points[0].Y, line.EndPoint.Z);
					line.EndPoint = new_point3d;
				}
			}
		}
		#endregion cut line for l2
		#endregion construct Corridor boundary
      #region cut Polyline for corridor boundary
      /// <summary>
      /// Cut Polyline For Corrdior Boundary
      /// </summary>
      /// <param name="polyline">polyline</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutPolylineForCorrdiorBoundary(ref Polyline polyline, ref BlockTableRecord btr, ref Transaction trans)
      {
         // With no crossing of the closed boundary, the polyline moves to the under-corridor layer
         // when its first vertex is inside and is left alone otherwise. With crossings it is
         // exploded: each line segment is cut against the boundary, other segment types are only
         // reported, and the polyline itself is erased.
         Point3dCollection points = new Point3dCollection();
         polyline.IntersectWith(closed_boundary_polyline, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
         if (points.Count == 0)
         {
            if (IsPointInClosedCorridorBoundary(polyline.GetPoint3dAt(0)))
            {
               // Linetype and lineweight are read before the layer change and written back after
               // it, so the polyline keeps its own values on the new layer.
               string line_type = polyline.Linetype;
               LineWeight line_weight = polyline.LineWeight;
               polyline.Layer = Resources.NameUnderCorridorLayer;
               polyline.Linetype = line_type;
               polyline.LineWeight = line_weight;
            }
            else return;
         }
         else
         {
            DBObjectCollection coll = new DBObjectCollection();
            polyline.Explode(coll);
            for (int i = 0; i < coll.Count; ++i)
            {
               if (coll[i].GetType() == typeof(Line))
               {
                  Line line_temp = (Line)coll[i];
                  CutLineForCorrdiorBoundary(ref line_temp, ref btr, ref trans);
               }
               else
               {
                  C13NApplication.ActiveAcadEditor.WriteMessage(coll[i].GetType().ToString());
               }
            }
            try
            {
               polyline.Erase();
            }
            catch (Exception)
            {
               
            }
         }
      }
      #endregion cut Polyline for corridor boundary
      #region cut lines for corridor boundary
      /// <summary>
      /// Cut Line For Corrdior Boundary
      /// if line intersect with corridor boundary, cut line and put the interior part on the under corridor layer
      /// 
      /// if line is inside corridor boundary, push line into the under corridor layer
      /// if line is outside corridor boundary, do nothing
      /// </summary>
      /// <param name="line">line</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutLineForCorrdiorBoundary(ref Line line, ref BlockTableRecord btr, ref Transaction trans)
      {
			// Visible = false is used below as a temporary mark for a piece inside the boundary.
			// Marked pieces end up visible again on the under-corridor layer; unmarked pieces go
			// to the corridor boundary layer.
			Point3d new_point3d;
			Point3dCollection points = new Point3dCollection();
         Line new_line = null, new_line2 = null;
         line.IntersectWith(closed_boundary_polyline, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
         if (points.Count == 0)
         {
            if (IsPointInClosedCorridorBoundary(line.StartPoint) &&
                IsPointInClosedCorridorBoundary(line.EndPoint))
            {
               line.Layer = Resources.NameUnderCorridorLayer;
            }
            return;
         }
         else if (points.Count == 2)
         {
            // Two crossings split the line into three. Example: (0,0)-(10,0) crossing at x = 3 and
            // x = 7 leaves the line itself as 0-3, new_line as 3-7 (marked inside) and new_line2
            // as 7-10. The crossing nearer the start is used first, whatever order IntersectWith
            // reports.
            new_line = (Line)line.Clone();
            new_line2 = (Line)line.Clone();
            if (line.StartPoint.DistanceTo(points[0]) < line.StartPoint.DistanceTo(points[1]))
            {
               new_point3d = new Point3d(points[0].X, points[0].Y, line.EndPoint.Z);
               line.EndPoint = new_point3d;
               new_line.StartPoint = new_point3d;
               // New points take line.EndPoint.Z, which after the assignment above is still the Z
               // of the line's first end point.
               new_point3d = new Point3d(points[1].X, points[1].Y, line.EndPoint.Z);
            }
            else
            {
               new_point3d = new Point3d(points[1].X, points[1].Y, line.EndPoint.Z);
               line.EndPoint = new_point3d;
               new_line.StartPoint = new_point3d;
               new_point3d = new Point3d(points[0].X, points[0].Y, line.EndPoint.Z);
            }
            new_line.EndPoint = new_point3d;
            new_line2.StartPoint = new_point3d;
            new_line.Visible = false;
            new_line.Layer = Resources.NameUnderCorridorLayer;
         }
         else if (points.Count == 1)
         {
            // With one crossing, the line keeps start-to-crossing and new_line takes
            // crossing-to-end; whichever half has its start inside the boundary is marked.
            new_line = (Line)line.Clone();

            new_point3d = new Point3d(points[0].X, points[0].Y, line.EndPoint.Z);
            line.EndPoint = new_point3d;
            new_line.StartPoint = new_point3d;
            if (IsPointInClosedCorridorBoundary(line.StartPoint))
            {
               line.Visible = false;
               line.Layer = Resources.NameUnderCorridorLayer;
            }
            else
            {
               new_line.Visible = false;
               new_line.Layer = Resources.NameUnderCorridorLayer;
            }
         }
         else
         {
            // With more than two crossings nothing is split, and the whole line ends up on the
            // corridor boundary layer.
            C13NApplication.ActiveAcadEditor.WriteMessage("line intersect with closed corridor boundary more than 2 intersections!\n");
         }

         if (line.Visible)
         {
            line.Layer = Resources.NameCorridorBoundaryLayer;
         }
         else
         {
            line.Layer = Resources.NameUnderCorridorLayer;
            line.Visible = true;
         }

         if (new_line != null)
         {
            if (new_line.Visible)
            {
               new_line.Layer = Resources.NameCorridorBoundaryLayer;
            }
            else
            {
               new_line.Layer = Resources.NameUnderCorridorLayer;
               new_line.Visible = true;
            }

            try
            {
               btr.AppendEntity(new_line);
               trans.AddNewlyCreatedDBObject(new_line, true);
            }
            catch (Exception)
            {

            }
         }

         // new_line2, the piece past the second crossing, is never marked, so it goes straight to
         // the corridor boundary layer.
         if (new_line2 != null)
         {
            new_line2.Layer = Resources.NameCorridorBoundaryLayer;
            try
            {
               btr.AppendEntity(new_line2);
               trans.AddNewlyCreatedDBObject(new_line2, true);
            }
            catch (Exception)
            {

            }
         }
      }
      #endregion cut lines for corridor boundary
      #region judeg is point in closed corridor boundary
      /// <summary>
      /// Ray test: a segment from the point to Distance units along +X is intersected with the
      /// closed boundary, and an odd crossing count means inside. Example, boundary square 0..10 in
      /// X and Y: (5,5) crosses once at x = 10, so it is inside; (-5,5) crosses at 0 and 10, so it
      /// is outside. A point lying exactly on a reported crossing counts as inside, and boundary
      /// parts more than Distance to the right are not seen.
      /// </summary>
      public static bool IsPointInClosedCorridorBoundary(Point3d point)
      {
         Line l = new Line(new Point3d(point.X, point.Y, 0), new Point3d(point.X + Distance, point.Y, 0));
         Point3dCollection p = new Point3dCollection();
         l.IntersectWith(closed_boundary_polyline, Intersect.OnBothOperands, viewframe.GetPlane(), p, IntPtr.Zero, IntPtr.Zero);
         for (int i = 0; i < p.Count; ++i)
         {
            if (point.X == p[i].X)
            {
               if (point.Y == p[i].Y)
               {
                  return true;
               }
            }
         }
         
         if(p.Count % 2 == 0)
         {
            return false;
         }
         else
         {
            return true;
         }
      }
      #endregion judeg is point in closed corridor boundary 
      #region cut polyline for viewframe
      /// <summary>
      /// Cut Polyline For Viewframe
      /// </summary>
      /// <param name="polyline">polyline</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutPolylineForViewframe(ref Polyline polyline, ref BlockTableRecord btr, ref Transaction trans)
      {
         // With no crossing, the first vertex decides: inside, the polyline is kept (the append is
         // tried and its errors ignored); outside, it is erased. With crossings it is exploded
         // into lines and arcs that are clipped separately, those methods append the pieces that
         // remain, and the polyline itself is erased.
         Point3dCollection points = new Point3dCollection();
         polyline.IntersectWith(viewframe, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
         if (points.Count == 0)
         {
            if (PointInViewframe(polyline.GetPoint3dAt(0)))
            {
               try
               {
                  btr.AppendEntity(polyline);
                  trans.AddNewlyCreatedDBObject(polyline, true);
               }
               catch (Exception)
               {

               }
            }
            else
            {
               try
               {
                  polyline.Erase();
               }
               catch (Exception)
               {

               }
               return;
            }
         }	
			else
         {
            DBObjectCollection coll = new DBObjectCollection();
            polyline.Explode(coll);
            for (int i = 0; i < coll.Count; ++i)
            {
               if (coll[i].GetType() == typeof(Line))
               {
                  Line line_temp = (Line)coll[i];
                  CutLineForViewframe(ref line_temp, ref btr, ref trans);
               }
               else if (coll[i].GetType() == typeof(Arc))
               {
                  Arc arc_temp = (Arc)coll[i];
                  CutArcForViewframe(ref arc_temp, ref btr, ref trans);
               }
               else
               {
                  C13NApplication.ActiveAcadEditor.WriteMessage(coll[i].GetType().ToString());
               }
            }
            try
            {
               polyline.Erase();
            }
            catch (Exception)
            {

            }
            return;
         }
      }
      #endregion cut polyline for viewframe
     
      #region cut Circle For Viewframe
      /// <summary>
      /// Only the centre decides; a circle centred inside stays whole even where it reaches past
      /// the frame.
      /// </summary>
      public static bool CutCircleForViewframe(ref Circle circle, ref BlockTableRecord btr, ref Transaction trans)
      {
         if (!PointInViewframe(circle.Center))
         {
            try
            {
               circle.Erase();
            }
            catch (Exception)
            {
               
            }
            return false;
         }
         else
         {
            try
            {
               btr.AppendEntity(circle);
               trans.AddNewlyCreatedDBObject(circle, true);
            }
            catch (Exception)
            {

            }
            return true;
         }
      }
      #endregion cut Circle For Viewframe
      #region cut Arc For Viewframe
      /// <summary>
      /// No crossing: the start point decides between keeping and erasing the arc. One crossing:
      /// the end outside moves to the crossing, through EndAngle or StartAngle set to the direction
      /// from centre to crossing. Example: centre (0,0), radius 10, angles 0 to pi, start (10,0)
      /// inside, crossing at (0,10), so EndAngle becomes pi/2. Two crossings: points[0] sets the
      /// end angle and points[1] the start angle, in the order IntersectWith returns them.
      /// </summary>
      public static bool CutArcForViewframe(ref Arc arc, ref BlockTableRecord btr, ref Transaction trans)
      {
         Point3dCollection points = new Point3dCollection();
         arc.IntersectWith(viewframe, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
         if (points.Count == 0)
         {
            if (PointInViewframe(arc.StartPoint))
            {
               try
               {
                  btr.AppendEntity(arc);
                  trans.AddNewlyCreatedDBObject(arc, true);
               }
               catch (Exception)
               {

               }
               return true;
            }
            else
            {
               try
               {
                  arc.Erase();
               }
               catch (Exception)
               {

               }
               return false;
            }
         }
         else if (points.Count == 1)
         {
            if (PointInViewframe(arc.StartPoint))
            {
               Point3d new_point3d = new Point3d(points[0].X, points[0].Y, arc.EndPoint.Z);
               Point3d center_point3d = new Point3d(arc.Center.X, arc.Center.Y, arc.EndPoint.Z);
               Line l = new Line(center_point3d, new_point3d);
               arc.EndAngle = l.Angle;
            }
            else
            {
               Point3d new_point3d = new Point3d(points[0].X, points[0].Y, arc.StartPoint.Z);
               Point3d center_point3d = new Point3d(arc.Center.X, arc.Center.Y, arc.StartPoint.Z);
               Line l = new Line(center_point3d, new_point3d);
               arc.StartAngle = l.Angle;
            }
         }
         else if (points.Count == 2)
         {
            Point3d new_point3d = new Point3d(points[0].X, points[0].Y, arc.StartPoint.Z);
            Point3d center_point3d = new Point3d(arc.Center.X, arc.Center.Y, arc.StartPoint.Z);
            Line l = new Line(center_point3d, new_point3d);
            new_point3d = new Point3d(points[1].X, points[1].Y, arc.EndPoint.Z);
            center_point3d = new Point3d(arc.Center.X, arc.Center.Y, arc.EndPoint.Z);
            Line l2 = new Line(center_point3d, new_point3d);
            arc.EndAngle = l.Angle;
            arc.StartAngle = l2.Angle;
         }
         else
         {
            // With more than two crossings the arc is appended unchanged.
            C13NApplication.ActiveAcadEditor.WriteMessage("arc intersects with viewframe more than 2 intersection points!");
         }

         try
         {
            btr.AppendEntity(arc);
            trans.AddNewlyCreatedDBObject(arc, true);
         }
         catch (Exception)
         {

         }
         return true;
      }
      #endregion cut Arc For Viewframe
      #region cut Line For Viewframe
      /// <summary>
      /// If both ends are inside, the line is kept as it is. Otherwise it is intersected with the
      /// frame. No crossing erases it; one crossing moves the outside end there, keeping that end's
      /// Z; two crossings make it the segment between them; more crossings leave it unchanged.
      /// Example: unrotated frame 0..100 by 0..60 and line (50,30)-(150,30): the one crossing is at
      /// (100,30), so the end moves there.
      /// </summary>
      public static bool CutLineForViewframe(ref Line line, ref BlockTableRecord btr, ref Transaction trans)
      {
         Point3dCollection points = new Point3dCollection();
         if (PointInViewframe(new Point3d(line.StartPoint.ToArray())))
         {
            if (PointInViewframe(new Point3d(line.EndPoint.ToArray())))
            {
               try
               {
                  btr.AppendEntity(line);
                  trans.AddNewlyCreatedDBObject(line, true);
               }
               catch (Exception)
               {

               }
               return true;
            }
         }

         viewframe.IntersectWith(line, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
         if (points.Count == 0)
         {
            try
            {
               line.Erase();
            }
            catch (Exception)
            {

            }
            return false;
         }
         else if (points.Count == 1)
         {
            Point3d new_point3d = new Point3d(line.StartPoint.ToArray());
            if (PointInViewframe(new_point3d))
            {
               new_point3d = new Point3d(points[0].X, points[0].Y, line.EndPoint.Z);
               line.EndPoint = new_point3d;
            }
            else
            {
               new_point3d = new Point3d(points[0].X, points[0].Y, line.StartPoint.Z);
               line.StartPoint = new_point3d;
            }
         }
         else if (points.Count == 2)
         {
            Point3d new_point3d = new Point3d(points[0].X, points[0].Y, line.StartPoint.Z);
            line.StartPoint = new_point3d;
            new_point3d = new Point3d(points[1].X, points[1].Y, line.EndPoint.Z);
            line.EndPoint = new_point3d;
         }

         try
         {
            btr.AppendEntity(line);
            trans.AddNewlyCreatedDBObject(line, true);
         }
         catch (Exception)
         {

         }
         return true;
      }
      #endregion cut Line For Viewframe
      #endregion viewframe
      #region cut blocks for viewframe and label
      #region add layers
      /// <summary>
      /// Add Extra Layers
      /// </summary>
      public static void AddExtraLayers()
      {
         // Adds the corridor boundary and under-corridor layers to the active document. An
         // exception from either add is ignored and does not stop the other.
         try
         {
            C13NApplication.AcadXApplication.ActiveDocument.Layers.Add(Resources.NameCorridorBoundaryLayer);
         }
         catch (Exception)
         {
            
         }
			try
			{
				C13NApplication.AcadXApplication.ActiveDocument.Layers.Add(Resources.NameUnderCorridorLayer);
			}
			catch (Exception)
			{

			}
      }
      #endregion add layers
      #region control label
      /// <summary>
      /// Is Label Component
      /// </summary>
      /// <param name="objId">objId</param>
      /// <returns></returns>
      public static bool IsLabelComponent(ObjectId objId)
      {
         // Linear scan over label_ids, which must not be null.
         for (int i = 0; i < label_ids.Count; ++i)
         {
            if (label_ids[i] == objId)
            {
               return true;
            }
         }
         return false;
      }
      #region cut BlockReference For viewframe
      /// <summary>
      /// Cut BlockReference For Viewframe
      /// </summary>
      /// <param name="block">block</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutBlockReferenceForViewframe(ref BlockReference block, ref BlockTableRecord btr, ref Transaction trans)
      {
         // Only the insertion point decides; the block is never cut, only kept or erased.
         if (PointInViewframe(block.Position))
         {
            return;
         }
         else
         {
            block.Erase();
            return;
         }
      }
      #endregion cut BlockReference For viewframe
      #region cut AlignedDimension For Viewframe
      /// <summary>
      /// Cut AlignedDimension For Viewframe
      /// </summary>
      /// <param name="dim">dim</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutAlignedDimensionForViewframe(ref AlignedDimension dim, ref BlockTableRecord btr, ref Transaction trans)
      {
         // Only the text position decides whether the dimension is kept or erased.
         if (PointInViewframe(dim.TextPosition))
         {
            return;
         }
         else
         {
            dim.Erase();
            return;
         }
      }
      #endregion cut AlignedDimension For Viewframe
      #region control label component for viewframe
      /// <summary>
      /// labels that we take into consideration: Line, BlockReference, MText, DBText, AlignedDimension.
      /// 
      /// Cut Label Component For Viewframe
      /// </summary>
      /// <param name="ent">ent</param>
      /// <param name="btr">BlockTableRecord</param>
      /// <param name="trans">Transaction</param>
      public static void CutLabelComponentForViewframe(ref Entity ent, ref BlockTableRecord btr, ref Transaction trans)
      {
         // Sends each label part by exact type to the same cut method a plain entity of that type
         // would get; other types are only reported.
         if (ent.GetType() == typeof(Line))
         {
            Line line = (Line)ent;
            CutLineForViewframe(ref line, ref btr, ref trans);
         }
         else if (ent.GetType() == typeof(BlockReference))
         {
            BlockReference block = (BlockReference)ent;
            CutBlockReferenceForViewframe(ref block, ref btr, ref trans);
         }
         else if (ent.GetType() == typeof(MText))
         {
            MText mtext = (MText)ent;
            CutMTextForViewframe(ref mtext, ref btr, ref trans);
         }
         else if (ent.GetType() == typeof(DBText))
         {
            DBText dbtext = (DBText)ent;
            CutDBTextForViewFrame(ref dbtext, ref btr, ref trans);
         }
         else if (ent.GetType() == typeof(AlignedDimension))
         {
            AlignedDimension dim = (AlignedDimension)ent;
            CutAlignedDimensionForViewframe(ref dim, ref btr, ref trans);
         }
         else
         {
            C13NApplication.ActiveAcadEditor.WriteMessage("Other type of label componet!" + ent.GetType().ToString() + "\n");
         }
      }		
		#endregion control label component for viewframe
		#endregion control label
		#endregion cut blocks for viewframe and label
		/// <summary>
		/// Create The Plan
		/// </summary>
		/// <param name="WipeOut">WipeOut</param>
		/// <param name="Trim">Trim</param>
		/// <param name="DrawBreakLine">DrawBreakLine</param>
		/// <param name="RotatePlan">RotatePlan</param>
		/// <param name="progressbar">progressbar</param>
      public static void CreateOnePlan(bool WipeOut, bool Trim, bool DrawBreakLine, bool RotatePlan, ref System.Windows.Forms.ProgressBar progressbar)
      {
         // corridor, viewframe, current_alignment, the four frame sides, the rotated-frame data
         // and any matchlines must be set before this runs. Layers are unlocked first so entities
         // on locked layers can be opened for write.
         UnlockAllLayers();

      // The boundary polylines must exist before the closed boundary is built. The closed boundary
      // call also replaces null matchlines, and StoreBreakLineInformation then measures those as
      // well.
      ConstructCorridorBoundary();
      ConstructClosedCorridorBoundaryPolyline();

      if (DrawBreakLine)
      {
         // Break-line points are read now, while MinPolyline and MaxPolyline still exist; both are
         // erased at the end of this method.
         StoreBreakLineInformation();
      }

      Database db = HostApplicationServices.WorkingDatabase;
      Transaction trans = db.TransactionManager.StartTransaction();
      try
      {
      Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;
      BlockTableRecord btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
      DBObjectCollection objs = new DBObjectCollection();
      // Only objs[0] of the corridor's explosion is appended and its id kept; the rest is dropped.
      // That entity is reopened and cast to BlockReference after the scan.
      corridor.Explode(objs);
      Entity entity = null;
      ObjectId block_id = btr.AppendEntity((Entity)objs[0]);
      trans.AddNewlyCreatedDBObject(objs[0], true);
      objs.Clear();

      // progress_bar_scale counts the phases: 2, plus one each for WipeOut and Trim. Example with
      // range 0..100 and both options on: the scale is 4, the bar is set to 25 after the scan, and
      // with 10 corridor pieces the step becomes 100 / 4 / 10 = 2.
      int progress_bar_scale = 2;
      if (WipeOut)
         progress_bar_scale += 1;
      if (Trim)
         progress_bar_scale += 1;

      // label_ids is refreshed for this corridor; it may come back null, which turns the label
      // checks off.
      label_ids = BelriRio.Tools.Corridor.CorridorLabel.LabelForCorridor.ReadLabelsForEarthwork(corridor);
      foreach (ObjectId id in btr)
      {
         // During the scan the bar moves one step per entity, but only while its value is below
         // half the range width.
         if (progressbar.Value < (progressbar.Maximum - progressbar.Minimum) / 2)
            progressbar.PerformStep(); 
			// Helper objects made by this class, the corridor and its exploded block are skipped
			// so they come through the scan unchanged.
			if(((l1 != null) && (id == l1.Id)) || 
				((l2 != null) && (id == l2.Id)) || 
				(id == block_id) ||
				(id == corridor.ObjectId) ||
				(id == viewframe.Id) ||
				(id == closed_boundary_polyline.ObjectId) ||
				(id == MinPolyline.ObjectId) || (id == MaxPolyline.ObjectId) ||
				(id == viewframe_long_side1.ObjectId) || (id == viewframe_long_side2.ObjectId) || 
				(id == viewframe_short_side1.ObjectId) || (id == viewframe_short_side2.ObjectId))
         {
            continue;
         }
         else
         {
            entity = (Entity)trans.GetObject(id, OpenMode.ForWrite);
            // Only entities on the frame's layer are erased here, and the scan moves on to the
            // next entity after the erase.
            if (entity.Layer == viewframe.Layer)
            {
               try
               {
                  entity.Erase();
               }
               catch (Exception)
               {

               }
               continue;
            }
            // Entities on the corridor boundary layer, including the boundary polylines built
            // above, are left untouched; hidden entities are erased.
            if (entity.Layer == Resources.NameCorridorBoundaryLayer)
            {
               continue;
            }
            else if (!(entity.Visible))
            {
               entity.Erase();
               continue;
            }

            // Label parts are checked before the type dispatch, so they follow the label rules
            // even when their type has its own cut method.
            if ((label_ids != null) && IsLabelComponent(id))
            {
               CutLabelComponentForViewframe(ref entity, ref btr, ref trans);
            }
            else
            if (entity.GetType() == typeof(Polyline))
            {
               Polyline temp = (Polyline)entity;
               CutPolylineForViewframe(ref temp, ref btr, ref trans);
            }
            else if (entity.GetType() == typeof(Autodesk.Civil.DatabaseServices.Alignment))
            {
               Autodesk.Civil.DatabaseServices.Alignment alignment = (Autodesk.Civil.DatabaseServices.Alignment)entity;
               CutAlignmentForViewframe(ref alignment, ref objs, ref btr, ref trans);
            }
            else if (entity.GetType() == typeof(BlockReference))
            {
               BlockReference temp = (BlockReference)entity;
               CutBlockReferenceForViewframe(ref temp, ref btr, ref trans);
            }
            else if (entity is Autodesk.Civil.DatabaseServices.Surface)
            {
               Autodesk.Civil.DatabaseServices.Surface surface = (Autodesk.Civil.DatabaseServices.Surface)entity;
               // Corridor surfaces, matched by name, are erased outright; other surfaces are
               // clipped through their exploded pieces.
               if (IsCorridorSurface(surface))
               {
                  entity.Erase();
               }
               else
               {
                  CutSurfaceForViewframe(ref surface, ref objs, ref btr, ref trans);
               }
            }
            else if (entity.GetType() == typeof(Line))
            {
               Line temp = (Line)entity;
               CutLineForViewframe(ref temp, ref btr, ref trans);
            }
            else if (entity.GetType() == typeof(Arc))
            {
               Arc temp = (Arc)entity;
               CutArcForViewframe(ref temp, ref btr, ref trans);
            }
            else if (entity.GetType() == typeof(DBText))
            {
               DBText temp = (DBText)entity;
               CutDBTextForViewFrame(ref temp, ref btr, ref trans);
            }
            else if (entity.GetType() == typeof(MText))
            {
               MText temp = (MText)entity;
               CutMTextForViewframe(ref temp, ref btr, ref trans);
            }
            else if ((entity.GetType() == typeof(Ellipse)))
            {
            }
            else if (entity.GetType() == typeof(Face))
            {
               Face temp = (Face)entity;
               CutFaceForViewframe(ref temp, ref btr, ref trans);
            }
            else if (entity.GetType() == typeof(Circle))
            {
               Circle temp = (Circle)entity;
               CutCircleForViewframe(ref temp, ref btr, ref trans);
            }
            else if (entity.GetType() == typeof(Autodesk.Civil.DatabaseServices.Profile))
            {
               // Profiles, assemblies and subassemblies are erased with no test against the frame.
               entity.Erase();
            }
            else if (entity.GetType() == typeof(Autodesk.Civil.DatabaseServices.Assembly))
            {
               entity.Erase();
            }
            else if (entity.GetType() == typeof(Autodesk.Civil.DatabaseServices.Subassembly))
            {
               entity.Erase();
            }
            else if (entity.GetType() == typeof(Hatch))
            {
            }
				else if(entity.GetType() == typeof(DBPoint))
				{
					// A point outside the frame is erased; a point inside stays.
					DBPoint temp = (DBPoint)entity;
					if (!PointInViewframe(temp.Position))
					{
						temp.Erase();
					}
				}
				else
				{
					try
					{
						// Any other type, except ellipses and hatches, which are left as they are,
						// is exploded, its pieces appended to the current space and the entity
						// erased. If exploding throws nothing is appended, but the erase is still
						// tried.
						entity.Explode(objs);

						IEnumerator itr = objs.GetEnumerator();
						while(itr.MoveNext())
						{
							Entity temp = (Entity)itr.Current;
							btr.AppendEntity(temp);
							trans.AddNewlyCreatedDBObject(temp, true);
						}
					}
					catch (Exception)
					{
					}
					objs.Clear();

					try
					{
						entity.Erase();
					}
					catch (Exception)
					{

					}
				}
         }
      }

      progressbar.Value = (int)(progressbar.Maximum - progressbar.Minimum) / progress_bar_scale;
      // The corridor's block is reopened by the id saved before the scan and exploded. Only its
      // lines are clipped; circles are passed over and other types are reported. Pieces reach the
      // drawing only through the append in CutLineForViewframe.
      entity = (Entity)trans.GetObject(block_id, OpenMode.ForWrite);
      BlockReference block= (BlockReference)entity;
      Point3dCollection points = new Point3dCollection();
      
      objs.Clear();
      block.Explode(objs);
      progressbar.Step = (int)(progressbar.Maximum - progressbar.Minimum) / progress_bar_scale / objs.Count;

      for (int i = 0; i < objs.Count; ++i)
      {
         progressbar.PerformStep();
         if (objs[i].GetType() == typeof(Line))
         {
            Line line = (Line)objs[i];
            CutLineForViewframe(ref line, ref btr, ref trans);
         }
			else if(objs[i].GetType() == typeof(Circle))
			{
				Circle c =(Circle)objs[i];
			}
         else
            C13NApplication.ActiveAcadEditor.WriteMessage("Corridor contatins " + objs[i].GetType().ToString());
      }
		
			// Visible lines on the corridor block's layer are trimmed to the closed corridor
			// boundary and the matchline crossings.
			if (Trim)
			{
				//trimming
				foreach (ObjectId id in btr)
				{
					entity = (Entity)trans.GetObject(id, OpenMode.ForWrite);

					if (entity.Visible &&
						 (entity.Layer == block.Layer) &&
						 (entity.GetType() == typeof(Line)))
					{
						Line l = (Line)entity;
						TrimCorridor(ref l);
					}
				}
			}

			// Lines not on the corridor layers are split at the closed boundary, and their inside
			// parts go to the under-corridor layer, which is turned off at the end. Polylines are
			// erased, their exploded pieces are appended to the current space, and they are not
			// split here.
			if (WipeOut)
			{
				foreach (ObjectId id in btr)
				{
					// Helper objects and label parts are skipped, so labels are never moved under
					// the corridor.
					if (((l1 != null) && (id == l1.Id)) ||
						 ((l2 != null) && (id == l2.Id)) ||
						 (id == block_id) ||
						 (id == viewframe.Id) ||
						 (id == MinPolyline.Id) || (id == MaxPolyline.Id) ||
						 (id == closed_boundary_polyline.ObjectId) ||
						 (id == viewframe_long_side1.ObjectId) || (id == viewframe_long_side2.ObjectId) ||
						 (id == viewframe_short_side1.ObjectId) || (id == viewframe_short_side2.ObjectId))
					{
						continue;
					}
					else if (!ReferenceEquals(label_ids, null) && IsLabelComponent(id))
					{
						continue;
					}
					else
					{
						entity = (Entity)trans.GetObject(id, OpenMode.ForWrite);

						if (!(entity.Visible) ||
							 (entity.Layer == block.Layer) ||
							 (entity.Layer == Resources.NameUnderCorridorLayer) ||
							 (entity.Layer == Resources.NameCorridorBoundaryLayer))
						{
							continue;
						}
						else
						{
							if (entity.GetType() == typeof(Line))
							{
								Line l = (Line)entity;
								CutLineForCorrdiorBoundary(ref l, ref btr, ref trans);
							}
							else if (entity.GetType() == typeof(Polyline))
							{
								Polyline l = (Polyline)entity;
								try
								{
									objs.Clear();
									entity.Explode(objs);
									entity.Erase();
									IEnumerator itr = objs.GetEnumerator();
									while (itr.MoveNext())
									{
										Entity temp = (Entity)itr.Current;
										btr.AppendEntity(temp);
										trans.AddNewlyCreatedDBObject(temp, true);
									}
								}
								catch (Exception)
								{

								}
							}
							else
							{
								C13NApplication.ActiveAcadEditor.WriteMessage("Intersect with other types!");
							}
							points.Clear();
						}
					}
				}
			}

			// Point3d.Origin marks a crossing that StoreBreakLineInformation could not find, so a
			// break line is drawn only when the matchline met both boundary polylines.
			if (DrawBreakLine)
			{
				if (l1 != null &&
					 point_of_l1_intersect_minpolyline != Point3d.Origin &&
					 point_of_l1_intersect_maxpolyline != Point3d.Origin)
				{
					DrawOneBreakLine(ref l1, point_of_l1_intersect_alignment, point_of_l1_intersect_minpolyline, point_of_l1_intersect_maxpolyline);
				}

				if (l2 != null &&
					 point_of_l2_intersect_minpolyline != Point3d.Origin &&
					 point_of_l2_intersect_maxpolyline != Point3d.Origin)
				{
					DrawOneBreakLine(ref l2, point_of_l2_intersect_alignment, point_of_l2_intersect_minpolyline, point_of_l2_intersect_maxpolyline);
				}
			}

			// Every model space entity is rotated about BasePoint by minus the frame angle, the
			// same transform PointInViewframe uses, so the frame's first edge ends up along +X.
			if (RotatePlan)
			{
				for (int i = 0; i < C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.Count; ++i)
				{
					AcadEntity e = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.Item(i);
					e.Rotate(BasePoint, -viewframe_rotationangle);
				}
			}

         // The corridor block and the three boundary polylines are erased now that clipping is
         // done.
         block.Erase();

         entity = (Entity)trans.GetObject(MinPolyline.ObjectId, OpenMode.ForWrite);
         entity.Erase();

         entity = (Entity)trans.GetObject(MaxPolyline.ObjectId, OpenMode.ForWrite);
         entity.Erase();

         entity = (Entity)trans.GetObject(closed_boundary_polyline.ObjectId, OpenMode.ForWrite);
         entity.Erase();

         progressbar.Value = (int)(progressbar.Maximum);
         // The under-corridor layer is switched off, which hides the pieces moved onto it.
         C13NApplication.AcadXApplication.
            ActiveDocument.Layers.Item(Resources.NameUnderCorridorLayer).LayerOn = false;

         // The zoom is queued and runs after this method returns. The commit below keeps the
         // changes; an exception before it leads to the transaction being disposed without a
         // commit.
         Application.DocumentManager.MdiActiveDocument.SendStringToExecute("_Zoom _O _L \n ", false, true, false);
         trans.Commit();
      }
      finally
      {
         trans.Dispose();
      }
      }

      /// <summary>
      /// Is Corridor Surface
      /// </summary>
      /// <param name="surface">surface</param>
      /// <returns></returns>
      private static bool IsCorridorSurface(Autodesk.Civil.DatabaseServices.Surface surface)
      {
         // Compares by name with the names of the corridor's surfaces.
         foreach (string s in corridor.CorridorSurfaces.SurfaceNames())
         {
            if (surface.Name == s)
            {
               return true;
            }
         }
         return false;
      }
      #region breakline
      /// <summary>
      /// Draw single breakline for L1 or L2
      /// </summary>
      /// <param name="line">line</param>
      /// <param name="point">point</param>
      /// <param name="minpoint">minpoint</param>
      /// <param name="maxpoint">maxpoint</param>
      public static void DrawOneBreakLine(ref Line line, Point3d point, Point3d minpoint, Point3d maxpoint)
      {
         // Hides the matchline: directly when it is already open for write, otherwise through a
         // transaction of its own whose errors are only reported.
         if (line.IsWriteEnabled)
         {
            line.Visible = false;
         }
         else
         {
            Database db = HostApplicationServices.WorkingDatabase;
            Transaction trans = db.TransactionManager.StartTransaction();
            try
            {
               Line temp = (Line)trans.GetObject(line.ObjectId, OpenMode.ForWrite);
               temp.Visible = false;
               trans.Commit();
            }
            catch (Exception ex)
            {
               C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
            }
            finally
            {
               trans.Dispose();
            }
         }

         // The break line is sized to the corridor width, with length / Scale as its arm length.
         // Example: boundary crossings 40 apart and Scale 20 give arms of 2.
         double length = minpoint.DistanceTo(maxpoint);

         // A temporary COM line along +X is rotated by the matchline's angle, so its end p1 lies
         // on the matchline one arm from the alignment point; p2 is found the same way on the
         // opposite side.
         AcadLine line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(point.ToArray(), new Double[] { point.X + length / Scale, point.Y, point.Z });
         line1.Rotate(point.ToArray(), line.Angle);
         Double[] p1 = (Double[])(line1.EndPoint);
         line1.Erase();

         line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(point.ToArray(), new Double[] { point.X + length / Scale, point.Y, point.Z });
         line1.Rotate(point.ToArray(), line.Angle + Math.PI);
         Double[] p2 = (Double[])(line1.EndPoint);
         line1.Erase();

         // Whichever of p1 and p2 is nearer minpoint is joined to it, and the other is joined to
         // maxpoint; these lines stay in model space.
         if (minpoint.DistanceTo(new Point3d(p1)) < minpoint.DistanceTo(new Point3d(p2)))
         {
            line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(p1, minpoint.ToArray());
            line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(p2, maxpoint.ToArray());
         }
         else
         {
            line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(p2, minpoint.ToArray());
            line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(p1, maxpoint.ToArray());
         }

         // Two ticks of arm length leave p1 and p2 at right angles to the matchline, on opposite
         // sides. The last line joins their ends p3 and p4, which mirror each other through the
         // alignment point, so that line crosses the matchline exactly there.
         line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(p1, new Double[] { p1[0] + length / Scale, p1[1], p1[2] });
         line1.Rotate(p1, line.Angle - Math.PI / 2);
         Double[] p3 = (Double[])(line1.EndPoint);

         line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(p2, new Double[] { p2[0] + length / Scale, p2[1], p2[2] });
         line1.Rotate(p2, line.Angle + Math.PI / 2);
         Double[] p4 = (Double[])(line1.EndPoint);

         line1 = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(p3, p4);
      }
      #endregion breakline

      /// <summary>
      /// set current viewframe
      /// </summary>
      /// <param name="viewframe_id">viewframe_id</param>
      public static void SetViewframe(ObjectId viewframe_id)
      {
         // The frame is opened for write, and the managed Polyline is kept after the transaction
         // ends. If the open or the cast fails, the error goes to the editor and viewframe keeps
         // its previous value.
         Database db = HostApplicationServices.WorkingDatabase;
         Transaction trans = db.TransactionManager.StartTransaction();
         try
         {
            viewframe = (Polyline)trans.GetObject(viewframe_id, OpenMode.ForWrite);
            trans.Commit();
         }
         catch (Exception ex)
         {
            C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
         }
         finally
         {
            trans.Dispose();
         }
      }

		/// <summary>
		/// Set L1
		/// </summary>
		/// <param name="l1_id">l1_id</param>
      public static void SetL1(ObjectId l1_id)
      {
         // Same pattern as SetViewframe, for l1; an id that is not a line fails the cast, is
         // reported, and l1 is left unchanged.
         Database db = HostApplicationServices.WorkingDatabase;
         Transaction trans = db.TransactionManager.StartTransaction();
         try
         {
            l1 = (Line)trans.GetObject(l1_id, OpenMode.ForWrite);
            trans.Commit();
         }
         catch (Exception ex)
         {
            C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
         }
         finally
         {
            trans.Dispose();
         }
      }

		/// <summary>
		/// Set L2
		/// </summary>
		/// <param name="l2_id">l2_id</param>
      public static void SetL2(ObjectId l2_id)
      {
         // Same pattern as SetL1, for l2.
         Database db = HostApplicationServices.WorkingDatabase;
         Transaction trans = db.TransactionManager.StartTransaction();
         try
         {
            l2 = (Line)trans.GetObject(l2_id, OpenMode.ForWrite);
            trans.Commit();
         }
         catch (Exception ex)
         {
            C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
         }
         finally
         {
            trans.Dispose();
         }
      }

		/// <summary>
		/// Set the station of l1 and l2. If (l1 == null) then station1 = starting station of the alignment, if (l2 == null) then station2 = ending station of the alignment.
		/// If both are null, the trim checkbox is unchecked and disabled.
		/// </summary>
		/// <param name="TrimCheckBox"></param>
      public static void SetStationValueForL1AndL2(ref System.Windows.Forms.CheckBox TrimCheckBox)
      { 
         // Example: l1 null, l2 crossing at 1500 and an alignment starting at 1000 give station1 =
         // 1000 and station2 = 1500. With both null, the stations keep their earlier values. A
         // matchline that misses the alignment gives trash_data, which is stored as it is.
         if (l1 != null)
         {
            station1 = CommonFunctions.LineToStation(l1);
            if(l2 != null)
            {
                  station2 = CommonFunctions.LineToStation(l2);
            }
            else
            {
               station2 = current_alignment.EndingStation;
            }
         }
         else
         {
            if (l2 != null)
            {
               station1 = current_alignment.StartingStation;
               station2 = CommonFunctions.LineToStation(l2);
            }
            else
            {
               TrimCheckBox.Checked = false;
               TrimCheckBox.Enabled = false;
            }
         }
      }
		#region find and get datas for current viewframe
		/// <summary>
		/// Find Two Matchlines For Current Viewframe
		/// </summary>
      public static void FindTwoMatchlinesForCurrentViewframe()
      {
         // Reuses or creates a named COM selection set and fills it with every line on the frame's
         // layer, using DXF group code 0 for the entity type and 8 for the layer. The first two
         // visible lines whose station falls in [station1, station2], or within Tolerance of
         // either end, are ordered by station into the static l1 and l2. The local l1 and l2
         // shadow the statics, which is why the writes below name the class.
         int counter = 0;
         Line l1 = null, l2 = null;

         AcadSelectionSet sel;
         try
         {
				sel = C13NApplication.AeccXDocument.SelectionSets.Item("Viewframe_Layer");
         }
         catch (Exception)
         {
				sel = C13NApplication.AeccXDocument.SelectionSets.Add("Viewframe_Layer");
         }
         sel.Clear();

         short[] filtertype = new short[2];
			object[] filterdata = new object[2];

			filtertype[0] = 0;
			filterdata[0] = "Line";

			filtertype[1] = 8;
         filterdata[1] = viewframe.Layer;
         try
         {
				// A failed selection is ignored, and the loop then sees the cleared set.
				sel.Select(AcSelect.acSelectionSetAll, null, null, filtertype, filterdata);
         }
         catch (Exception)
         {
         }

         Database db = HostApplicationServices.WorkingDatabase;
         Transaction trans = db.TransactionManager.StartTransaction();
			for (int i = 0; i < sel.Count; ++i)
			{
				// The COM ObjectID is wrapped into a managed id and opened for write; only visible
				// lines are tested, and the shared station field is overwritten as scratch.
				Line p = (Line)trans.GetObject(new ObjectId(new System.IntPtr((long)sel.Item(i).ObjectID)), OpenMode.ForWrite);
            if (p.Visible)
            {
               station = LineToStation(p);
					// Example: station1 1000 and station2 1500 accept a line at 1200 and a line at
					// 1500.00000005, the second through Tolerance 1e-7.
					if (((station >= station1) && (station <= station2)) ||
						 (Math.Abs(station - station1) <= Tolerance || Math.Abs(station - station2) <= Tolerance))
					{
						++counter;
						if (counter == 1)
						{
							l1 = p;
							p = null;
						}
						else
						{
							l2 = p;
							p = null;
							break;
						}
					}
				}
			}
			trans.Commit();

			if (l1 != null)
			{
				if (l2 != null)
				{
					if (LineToStation(l1) < LineToStation(l2))
					{
						CommonFunctions.l1 = l1;
						CommonFunctions.l2 = l2;
						return;
					}
					else
					{
						CommonFunctions.l2 = l1;
						CommonFunctions.l1 = l2;
						return;
					}
				}
				else
				{
					// With one matchline, the start flag decides its role as in
					// FindL1AndL2ForViewframe; with none, l1 and l2 keep their previous values.
					if (bStartPointOfCurrentAlignmentInViewframe)
					{
						CommonFunctions.l2 = l1;
						CommonFunctions.l1 = null;
						return;
					}
					else
					{
						CommonFunctions.l1 = l1;
						CommonFunctions.l2 = null;
						return;
					}
				}
			}
		}

		/// <summary>
		/// set rotate viewframe and rotation angle
		/// </summary>
      public static void SetRotateViewframeAndRotationAngle()
      {
         // The angle of the frame's first edge becomes viewframe_rotationangle. A hidden COM copy
         // of the frame is rotated by minus that angle about its first vertex, which makes it
         // axis-aligned, and vertices 0 and 2, as opposite corners, give the box. Example: frame
         // (0,0), (0,100), (-60,100), (-60,0) has angle pi/2; vertex 2 rotates to (100,60), so X
         // runs 0..100 and Y 0..60.
         Line line = new Line(viewframe.GetPoint3dAt(0), viewframe.GetPoint3dAt(1));

         double[] contour_points = new double[viewframe.NumberOfVertices * 2];
         int j = 0;

         for (int i = 0; i < viewframe.NumberOfVertices; ++i)
         {
            contour_points[j] = viewframe.GetPoint2dAt(i).X;
            contour_points[j + 1] = viewframe.GetPoint2dAt(i).Y;
            j += 2;
         }

			rotated_viewframe = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLightWeightPolyline(contour_points);
         rotated_viewframe.Visible = false;
         rotated_viewframe.Closed = true;
			p = (double[])(rotated_viewframe.Coordinates);
         rotated_viewframe.Rotate(new double[] { p[0], p[1], 0 }, -line.Angle);
			p = (double[])(rotated_viewframe.Coordinates);
			// Rotating about vertex 0 leaves that vertex in place, so BasePoint is the frame's
			// first vertex both before and after rotation; PointInViewframe rotates test points
			// about it.
			BasePoint = new double[] { p[0], p[1], 0 };
         viewframe_rotationangle = line.Angle;
         rotated_viewframe_MinX = (p[0] > p[4]) ? p[4] : p[0];
         rotated_viewframe_MaxX = (p[0] > p[4]) ? p[0] : p[4];
         rotated_viewframe_MinY = (p[1] > p[5]) ? p[5] : p[1];
         rotated_viewframe_MaxY = (p[1] > p[5]) ? p[1] : p[5];
         rotated_viewframe.Erase();
      }

		/// <summary>
		/// Exists only inside SetRotateViewframeAndRotationAngle and is erased at its end.
		/// </summary>
		public static AcadLWPolyline rotated_viewframe = null;
		public static double viewframe_rotationangle = 0;
		/// <summary>
		/// Rotated frame coordinates as flat x, y pairs, kept from the last
		/// SetRotateViewframeAndRotationAngle call; the per-frame record class stores its own copy.
		/// </summary>
		public static double[] p = null;
		/// <summary>
		/// Axis-aligned box of the rotated frame; PointInViewframe compares rotated points against
		/// it with inclusive bounds.
		/// </summary>
		public static double rotated_viewframe_MinX = 0.0;
		public static double rotated_viewframe_MinY = 0.0;
		public static double rotated_viewframe_MaxX = 0.0;
		public static double rotated_viewframe_MaxY = 0.0;
		/// <summary>
		/// current view frame must be set corect first
		/// </summary>
      public static double[] BasePoint = null; 

		/// <summary>
		/// Point In Viewframe
		/// </summary>
		/// <param name="point">point</param>
		/// <returns></returns>
      public static bool PointInViewframe(Point3d point)
      {
			// The point is rotated the same way as the frame, about BasePoint by minus the frame
			// angle, through a temporary COM point, and then compared with the box; points on the
			// edge count as inside. Example with the frame above: (-30,50) rotates to (50,30),
			// which is inside.
			AcadPoint temp = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddPoint((Double[])point.ToArray());
			temp.Rotate(BasePoint, -viewframe_rotationangle);
         bool returnvalue = false;
			double[] c = (double[])(temp.Coordinates);
         if ((c[0] >= rotated_viewframe_MinX) && (c[0] <= rotated_viewframe_MaxX)
             && (c[1] >= rotated_viewframe_MinY) && (c[1] <= rotated_viewframe_MaxY))
         {
            returnvalue=  true;
         }
         else
         {
            returnvalue = false;
         }
         temp.Delete();
         return returnvalue;
      }
		#endregion find and get datas for current viewframe

		/// <summary>
		/// viewframes with their matchlines and stations
		/// </summary>
      public static System.Collections.ArrayList viewframe_line_pairs = new System.Collections.ArrayList();
      /// <summary>
      /// Snapshot of the per-frame static state: frame, matchlines with their handles, stations,
      /// rotated-frame box, base point and start flag, plus a grid row and a selection flag, so
      /// several frames can be held in viewframe_line_pairs.
      /// </summary>
      public class viewframe_l1_l2_station1_station2
      {
         private Handle viewframe_handle;
			private Polyline viewframe;
			private double viewframe_rotationangle;
			private double[] p;
			private double rotated_viewframe_MinX;
			private double rotated_viewframe_MinY;
			private double rotated_viewframe_MaxX;
			private double rotated_viewframe_MaxY;
			private double[] BasePoint;
         private Line l1;
         private Line l2;
         private Handle l1_handle;
         private Handle l2_handle;
         private double station1;
         private double station2;
         private bool selected;
         private int row;
			private bool bStartPointOfCurrentAlignmentInViewframe;

			public viewframe_l1_l2_station1_station2(Polyline viewframe, Handle viewframe_handle, Line l1, Line l2, Handle l1_handle, Handle l2_handle, double station1, double station2, int row, bool selected, double viewframe_rotationangle, 
				double[] p, double rotated_viewframe_MinX, double rotated_viewframe_MinY, double rotated_viewframe_MaxX, double rotated_viewframe_MaxY, double[] BasePoint, 
				bool bStartPointOfCurrentAlignmentInViewframe)
         {
            this.viewframe = viewframe;
            this.l1 = l1;
            this.l2 = l2;
            this.l1_handle = l1_handle;
            this.l2_handle = l2_handle;
            this.station1 = station1;
            this.station2 = station2;
            this.row = row;
            this.selected = selected;
				this.viewframe_rotationangle = viewframe_rotationangle;
				this.p = p;
				this.rotated_viewframe_MinX = rotated_viewframe_MinX;
				this.rotated_viewframe_MinY = rotated_viewframe_MinY;
				this.rotated_viewframe_MaxX = rotated_viewframe_MaxX;
				this.rotated_viewframe_MaxY = rotated_viewframe_MaxY;
				this.BasePoint = BasePoint;
				this.bStartPointOfCurrentAlignmentInViewframe = bStartPointOfCurrentAlignmentInViewframe;
            this.viewframe_handle = viewframe_handle;
         }

         public Handle L1_Handle
         {
            get
            {
               return l1_handle;
            }

            set
            {
               l1_handle = value;
            }
         }

         public Handle L2_Handle
         {
            get
            {
               return l2_handle;
            }

            set
            {
               l2_handle = value;
            }
         }

			/// <summary>
			/// Sets only the frame handle; every other field keeps its default value.
			/// </summary>
			public viewframe_l1_l2_station1_station2(Handle viewframe_handle)
			{
				this.viewframe_handle = viewframe_handle;
			}

         public Handle Viewframe_Handle
         {
            get
            {
               return viewframe_handle;
            }
            set
            {
               viewframe_handle = value;
            }
         }

         public double Station1
         {
            get
            {
               return station1;
            }
            set
            {
               station1 = value;
            }
         }

         public double Station2
         {
            get
            {
               return station2;
            }
            set
            {
               station2 = value;
            }
         }

         public Polyline Viewframe
         {
            get
            {
               return viewframe;
            }
            set
            {
               viewframe = value;
            }
         }

         public int Row
         {
            get
            {
               return row;
            }
            set
            {
               row = value;
            }
         }

         public Line L1
         {
            get
            {
               return l1;
            }
            set
            {
               l1 = value;
            }
         }

         public Line L2
         {
            get
            {
               return l2;
            }
            set
            {
               l2 = value;
            }
         }

         public bool Selected
         {
            get
            {
               return selected;
            }
            set
            {
               selected = value;
            }
			}

			public double Viewframe_rotationangle
			{
				get
				{
					return viewframe_rotationangle;
				}
				set
				{
					viewframe_rotationangle = value;
				}
			}

			/// <summary>
			/// Holds rotated frame coordinates in the same x, y pair layout as the static p.
			/// </summary>
			public double[] P
			{
				get
				{
					return p;
				}
				set
				{
					p = value;
				}
			}

			public double Rotated_viewframe_MinX
			{
				get
				{
					return rotated_viewframe_MinX;
				}
				set
				{
					rotated_viewframe_MinX = value;
				}
			}

			public double Rotated_viewframe_MinY
			{
				get
				{
					return rotated_viewframe_MinY;
				}
				set
				{
					rotated_viewframe_MinY = value;
				}
			}

			public double Rotated_viewframe_MaxX
			{
				get
				{
					return rotated_viewframe_MaxX;
				}
				set
				{
					rotated_viewframe_MaxX = value;
				}
			}

			public double Rotated_viewframe_MaxY
			{
				get
				{
					return rotated_viewframe_MaxY;
				}
				set
				{
					rotated_viewframe_MaxY = value;
				}
			}

			public double[] BASEPoint
			{
				get
				{
					return BasePoint;
				}
				set
				{
					BasePoint = value;
				}
			}

			public bool BStartPointOfCurrentAlignmentInViewframe
			{
				get
				{
					return bStartPointOfCurrentAlignmentInViewframe;
				}
				set
				{
					bStartPointOfCurrentAlignmentInViewframe = value;
				}
			}
		}
		#endregion viewframe

		/// <summary>
		/// StationButton
		/// </summary>
      public class ButtonEx
      {
         /// <summary>
         /// Keeps a button with its row and column in private fields; the class exposes no members
         /// to read them back.
         /// </summary>
         private System.Windows.Forms.Button button;
         private int row, col;
         public ButtonEx(System.Windows.Forms.Button button, int row, int col)
         {
            this.button = button;
            this.row = row;
            this.col = col;
         }
      }
		/// <summary>
		/// current aligment must be initialized right!
		/// </summary>
		public static AeccAlignment current_alignment = null; 
		/// <summary>
		/// station settings
		/// </summary>
		public static AeccSettingsStation station_settings = C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings;

		/// <summary>
		/// Scratch station written by FindTwoMatchlinesForCurrentViewframe.
		/// </summary>
		public static double station = 0.0;
		/// <summary>
		/// station1 and station2 bound the stations accepted for matchlines and are set by
		/// SetStationValueForL1AndL2.
		/// </summary>
		public static double station1 = 0.0;
		public static double station2 = 0.0;

		/// <summary>
		/// Validating Station Textbox.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="line"></param>
		/// <param name="textbox"></param>
		/// <param name="less_than_flag"></param>
		/// <returns></returns>
		public static bool ValidatingStationTextBox(ref System.Windows.Forms.TextBox sender, ref Line line, System.Windows.Forms.TextBox textbox, bool less_than_flag)
      {
         if(!sender.Modified)
         {
            return true;
         }
         Line l = line;
         double station = 0.0;
         try
         {
            double text_station = Utilities.StationString2Double(sender.Text);
            station = C13N.Lib.StationEquationHelper.GetRawStationFromDerived(current_alignment, text_station);
				double s = 0.0, e = 0.0;
				double x1 = 0.0, y1 = 0.0;

				current_alignment.PointLocation(station, 0, out s, out e);
				// A second point delta further on gives the alignment's direction. The COM line
				// between the two points is rotated by pi/2 about its start, and its angle alpha
				// is the perpendicular direction.
				current_alignment.PointLocation(station + delta, 0, out x1, out y1);
				AcadLine line_temp = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(new double[] { s, e, 0 }, new double[] { x1, y1, 0 });
				line_temp.Rotate(line_temp.StartPoint, Math.PI / 2);
            double alpha = line_temp.Angle;
            line_temp.Delete();
            
				// A line from Distance before to Distance after the station point, along X, is
				// rotated by alpha about that point. Example: an alignment heading east gives
				// alpha pi/2, so the cross line runs from (s, e - 10000) to (s, e + 10000).
				line_temp = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLine(new double[] { s - Distance, e, 0 }, new double[] { s + Distance, e, 0 });
				line_temp.Rotate(new double[] { s, e, 0 }, alpha);

				line = new Line(new Point3d((double[])line_temp.StartPoint), new Point3d((double[])line_temp.EndPoint));
            line_temp.Delete();
            line.Visible = false;

            Database db = HostApplicationServices.WorkingDatabase;
            Transaction trans = db.TransactionManager.StartTransaction();
            Autodesk.AutoCAD.ApplicationServices.DocumentLock acLckDoc = Application.DocumentManager.MdiActiveDocument.LockDocument();
            BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
            BlockTableRecord ms = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
            ms.AppendEntity(line);
            trans.AddNewlyCreatedDBObject(line, true);

            trans.Commit();
            trans.Dispose();
            acLckDoc.Dispose();
         }
         catch (Exception e)
         {
            C13NApplication.MessageBox(e.Message);
            // On any failure the caller's previous line is handed back and false is returned.
            line = l;
            return false;
         }

         if (less_than_flag)
         {
            if (station > C13N.Lib.StationEquationHelper.GetRawStationFromDerived(current_alignment, Utilities.StationString2Double(textbox.Text)))
            {
					C13NApplication.MessageBox(Resources.ErrorInvalidStations);
               line = l;
               return false;
            }
         }
         else
         {
            if (station < C13N.Lib.StationEquationHelper.GetRawStationFromDerived(current_alignment, Utilities.StationString2Double(textbox.Text)))
            {
					C13NApplication.MessageBox(Resources.ErrorInvalidStations);
               line = l;
               return false;
            }
         }
         // The text is rewritten from the raw station with equations, so the box shows the
         // alignment's own station format.
         sender.Text = current_alignment.GetStationStringWithEquations(station);

         return true;
      }

		/// <summary>
		/// Construct Corridor Boundary Between Two Lines
		/// </summary>
		/// <param name="line1">line1</param>
		/// <param name="line2">line2</param>
		/// <param name="points_chain">points_chain</param>
		public static void ConstructCorridorBoundaryBetweenTwoLines(Line line1, Line line2, ref System.Collections.ArrayList points_chain)
      {
        // Builds a closed corridor outline between two cross lines as flat x, y pairs. It takes
        // the part of MinPolyline between its first and second crossing with line1 or line2, then
        // the matching part of MaxPolyline in reverse, then the first point again. Once line1 has
        // been crossed on a side, it is no longer tested on that side.
        Line l;
        bool first_flag = false;
        Point3dCollection points1 = new Point3dCollection();
        Point3dCollection points2 = new Point3dCollection();

		  bool flag = false;
		  System.Collections.ArrayList list = new ArrayList();
		  System.Collections.ArrayList list2 = new System.Collections.ArrayList();
		  // Example: MinPolyline A0..A4 with line1 crossing A0-A1 at P and line2 crossing A3-A4 at
		  // Q gives P, A1, A2, A3, Q. The first crossing starts the recording, every later vertex
		  // is added, and the second crossing is added before the loop stops. When one segment
		  // meets both lines, only the line1 crossing is taken.
		  for (int i = 1; i < MinPolyline.NumberOfVertices; ++i)
		  {
			  l = new Line(MinPolyline.GetPoint3dAt(i), MinPolyline.GetPoint3dAt(i - 1));
			  points1.Clear();
			  points2.Clear();

			  if (!first_flag)
			  {
				  l.IntersectWith(line1, Intersect.OnBothOperands, viewframe.GetPlane(), points1, IntPtr.Zero, IntPtr.Zero);
			  }
			  l.IntersectWith(line2, Intersect.OnBothOperands, viewframe.GetPlane(), points2, IntPtr.Zero, IntPtr.Zero);

			  if (points1.Count == 1 || points2.Count == 1)//start first intersection and last intersection
			  {
				  if (points1.Count == 1)
				  {
					  list.Add(points1[0].X);
					  list.Add(points1[0].Y);
					  first_flag = true;
				  }
				  else
				  {
					  list.Add(points2[0].X);
					  list.Add(points2[0].Y);
				  }

				  if (flag)
					  break;
				  else
					  flag = true;
			  }

			  if (flag)
			  {
				  list.Add(MinPolyline.GetPoint3dAt(i).X);
				  list.Add(MinPolyline.GetPoint3dAt(i).Y); 
			  }
		  }

		  flag = false;
		  first_flag = false;
		  for (int i = 1; i < MaxPolyline.NumberOfVertices; ++i)
        {
            l = new Line(MaxPolyline.GetPoint3dAt(i), MaxPolyline.GetPoint3dAt(i - 1));
            points1.Clear();
            points2.Clear();

            if (!first_flag)
		      {
                l.IntersectWith(line1, Intersect.OnBothOperands, viewframe.GetPlane(), points1, IntPtr.Zero, IntPtr.Zero);
            }
            l.IntersectWith(line2, Intersect.OnBothOperands, viewframe.GetPlane(), points2, IntPtr.Zero, IntPtr.Zero);
            if (points1.Count == 1 || points2.Count == 1)
            {
               if (points1.Count == 1)
               {
                  list2.Add(points1[0].X);
                  list2.Add(points1[0].Y);
				      first_flag = true;
				  }
				  else
				  {
                  list2.Add(points2[0].X);
                  list2.Add(points2[0].Y);
				  }
				  if (flag)
				  {
				      break;
				  }
				  else
				  {
					  flag = true;
				  }
            }
            
            if (flag == true)
		      {
            list2.Add(MaxPolyline.GetPoint3dAt(i).X);
            list2.Add(MaxPolyline.GetPoint3dAt(i).Y);
		      }
        }


			// list2 is copied back to front one pair at a time, keeping x before y. If MaxPolyline
			// gave R, B1, B2, B3, S, the outline continues S, B3, B2, B1, R and closes at P.
			for (int i = list2.Count - 2; i >= 0; i = i - 2)
			{
				list.Add((Double)list2[i]);
				list.Add((Double)list2[i + 1]);
			}

			// Repeating the first point needs at least one point from MinPolyline; an empty list
			// makes list[0] throw.
			list.Add((Double)list[0]);
			list.Add((Double)list[1]);

        points_chain = list;
      }

      /// <summary>
      /// the direction and range of line on MaxPolyline and MinPolyline should be the same, otherwise the boundary loop is twisted which leads to
      /// a confusion with cutting line for corridor boundary
      /// 
      /// if l1 is invalid, then set l1 from minpolyline 1st point to maxpolyline 1st point
      /// if l2 is invalid, then set l2 from minpolyline last point to maxpolyline last point
      /// </summary>
      public static void ConstructClosedCorridorBoundaryPolyline()
      {
         // After this call l1 and l2 are both non-null; replacements made here are not added to
         // the database. The outline is drawn as a closed COM polyline and opened through the
         // managed API into closed_boundary_polyline.
         System.Collections.ArrayList points_chain = new ArrayList();

		 if ((l1 != null) && (l2 != null))
		 {
			 ConstructCorridorBoundaryBetweenTwoLines(l1, l2, ref points_chain);
		 }
		 else
		 {
			 if (l1 == null)
			 {
				 l1 = new Line(MinPolyline.GetPoint3dAt(0), MaxPolyline.GetPoint3dAt(0));
			 }
			 if (l2 == null)
			 {
				 l2 = new Line(MinPolyline.GetPoint3dAt(MinPolyline.NumberOfVertices - 1), MaxPolyline.GetPoint3dAt(MaxPolyline.NumberOfVertices - 1));
			 }
			 ConstructCorridorBoundaryBetweenTwoLines(l1, l2, ref points_chain);
		 }

         AcadLWPolyline line = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.AddLightWeightPolyline((Double[])points_chain.ToArray(typeof(Double)));
         line.Closed = true;

         Database db = HostApplicationServices.WorkingDatabase;
         Transaction trans = db.TransactionManager.StartTransaction();

         try
         {
            ObjectId polyline_id = new ObjectId(new System.IntPtr((long)line.ObjectID));
            closed_boundary_polyline = (Polyline)trans.GetObject(polyline_id, OpenMode.ForWrite);

            trans.Commit();
         }
         catch (Exception ex)
         {
            C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
         }
         finally
         {
            trans.Dispose();
         }
      }
      #endregion corridor boundary

		/// <summary>
		/// Discard the current corridor setting and set to new one
		/// </summary>
      public static void SetCorridor(ObjectId corridor_id)
      {
         // The corridor is opened for write and kept after the transaction ends; on failure the
         // error is reported and the previous corridor stays.
         Database db = HostApplicationServices.WorkingDatabase;
         Transaction trans = db.TransactionManager.StartTransaction();
         try
         {
            corridor = (Autodesk.Civil.DatabaseServices.Corridor)trans.GetObject(corridor_id, OpenMode.ForWrite);
            trans.Commit();
         }
         catch (Exception ex)
         {
            C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
         }
         finally
         {
            trans.Dispose();
         }
      }
		#region store infomation for break line
		/// <summary>
		/// Store Break Line Information
		/// </summary>
		public static void StoreBreakLineInformation()
		{
			// For each matchline, stores the alignment point at its station and its first
			// crossings with MinPolyline and MaxPolyline. points[0] on an empty collection throws,
			// and the catch stores Point3d.Origin, which CreateOnePlan reads as not found.
			double tempx = 0.0, tempy = 0.0;
               Point3dCollection points = new Point3dCollection();
			if (l1 != null)
			{
				current_alignment.PointLocation(LineToStation(l1), 0, out tempx, out tempy);
				point_of_l1_intersect_alignment = new Point3d(tempx, tempy, 0);

				l1.IntersectWith(MinPolyline, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				try
				{
					point_of_l1_intersect_minpolyline = points[0];
				}
				catch (Exception)
				{
					point_of_l1_intersect_minpolyline = Point3d.Origin;
				}

				points.Clear();
				l1.IntersectWith(MaxPolyline, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				try
				{
					point_of_l1_intersect_maxpolyline = points[0];
				}
				catch (Exception)
				{
					point_of_l1_intersect_maxpolyline = Point3d.Origin;
				}
			}

               points.Clear();
			if (l2 != null)
			{
				current_alignment.PointLocation(LineToStation(l2), 0, out tempx, out tempy);
				point_of_l2_intersect_alignment = new Point3d(tempx, tempy, 0);

				l2.IntersectWith(MinPolyline, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				try
				{
					point_of_l2_intersect_minpolyline = points[0];
				}
				catch (Exception)
				{
					point_of_l2_intersect_minpolyline = Point3d.Origin;
				}

				points.Clear();
				l2.IntersectWith(MaxPolyline, Intersect.OnBothOperands, viewframe.GetPlane(), points, IntPtr.Zero, IntPtr.Zero);
				try
				{
					point_of_l2_intersect_maxpolyline = points[0];
				}
				catch (Exception)
				{
					point_of_l2_intersect_maxpolyline = Point3d.Origin;
				}
			}

		}
		#endregion store infomation for break line
		#region unlock all layers
		/// <summary>
		/// Unlock All Layers
		/// </summary>
      public static void UnlockAllLayers()
      {
         // Unlocks every locked layer of the active document through COM.
         for (int i = 0; i < C13NApplication.AcadXApplication.ActiveDocument.Layers.Count; ++i)
         {
            if (C13NApplication.AcadXApplication.ActiveDocument.Layers.Item(i).Lock)
            {
               C13NApplication.AcadXApplication.ActiveDocument.Layers.Item(i).Lock = false;
            }
         }
      }
		#endregion unlock all layer

		#region break lines information and related things
		/// <summary>
		///current intersect point of l1 with alignment
		/// </summary>
		public static Point3d point_of_l1_intersect_alignment;
		/// <summary>
		/// current intersect point of l1 with min polyline
		/// </summary>
		public static Point3d point_of_l1_intersect_minpolyline;
		/// <summary>
		/// current intersect point of l1 with max polyline
		/// </summary>
      public static Point3d point_of_l1_intersect_maxpolyline;
		/// <summary>
		/// current intersect point of l2 with alignment
		/// </summary>
      public static Point3d point_of_l2_intersect_alignment;
		/// <summary>
		/// current intersect point of l2 with min polyline
		/// </summary>
      public static Point3d point_of_l2_intersect_minpolyline;
		/// <summary>
		/// current intersect point of l2 with max polyline
		/// </summary>
         public static Point3d point_of_l2_intersect_maxpolyline;
      #endregion break lines
   }
}
