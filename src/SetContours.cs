/*
 * Prompt helpers that read two points, and a start and increment elevation, from the editor; each
 * returns false as soon as a prompt is not answered with OK.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using BelriRio.Lib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BelriRio {
    public class SetContours {
        /// <summary>
        /// Fills pointList with the start point's X, Y, Z at indexes 0 to 2 and the end point's at
        /// 3 to 5; the end prompt is given the start point as its base point.
        /// </summary>
        static private bool selectPointList(out double[] pointList) {
            pointList = new double[6];
            Point3d p1;
            PromptStatus res = PromptInput.GetPoint(Properties.Resources.str_ConvertCOGOPoints_InputStartPoint, out p1);
            if (res != PromptStatus.OK)
                return false;
            p1.ToArray().CopyTo(pointList, 0);
            Point3d p2;
            res = PromptInput.GetPoint(Properties.Resources.str_ConvertCOGOPoints_InputEndPoint, p1, out p2);
            if (res != PromptStatus.OK)
                return false;
            p2.ToArray().CopyTo(pointList, 3);
            return true;
        }
        static private bool promptElevations(out double startElevation, out double incrementElevation) {
            // The outs are set first so they hold 0.0 on an early return; the prompts offer 0.0
            // and 1.0 as defaults.
            startElevation = 0.0;
            incrementElevation = 0.0;
            PromptStatus res;
            res = PromptInput.GetDouble(Properties.Resources.str_AssignElevation_InputStartElevation, 0.0, out startElevation);
            if (res != PromptStatus.OK)
                return false;
            res = PromptInput.GetDouble(Properties.Resources.str_AssignElevation_InputIncrementElevation, 1.0, out incrementElevation);
            if (res != PromptStatus.OK)
                return false;
            return true;
        }
    }
}
