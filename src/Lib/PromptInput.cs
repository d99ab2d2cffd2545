/*
 * Thin wrappers around the active editor's point, number, angle, integer and string prompts. Each
 * method prefixes the prompt with a newline and returns the editor's PromptStatus. The out value
 * is defined on every path: the entered value on OK, otherwise the origin, the supplied default or
 * an empty string. AutoCAD runtime exceptions are rethrown as InvalidOperationException with the
 * original inside.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace BelriRio.Lib
{
    public class PromptInput
    {
        public static PromptStatus GetPoint(string promptString, out Point3d point)
        {
            point = Point3d.Origin;
            try
            {
                PromptPointOptions promptOption = new PromptPointOptions("\n" + promptString);
                // Lets the user type arbitrary text at the point prompt as well as picking a
                // point. Only an OK status changes the returned point.
                promptOption.AllowArbitraryInput = true;
                PromptPointResult res = C13NApplication.ActiveAcadEditor.GetPoint(promptOption);
                if (res.Status == PromptStatus.OK)
                    point = res.Value;
                return res.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                throw new InvalidOperationException("Prompt point failed.", e);
            }
        }

        /// <summary>
        /// Same as the other GetPoint, but the pick is made relative to basePoint.
        /// </summary>
        public static PromptStatus GetPoint(string promptString, Point3d basePoint, out Point3d point)
        {
            point = Point3d.Origin;
            try
            {
                PromptPointOptions promptOption = new PromptPointOptions("\n" + promptString);
                promptOption.BasePoint = basePoint;
                // With UseBasePoint on, the editor draws a rubber-band line from basePoint to the
                // cursor while the user picks.
                promptOption.UseBasePoint = true;
                promptOption.AllowArbitraryInput = true;
                PromptPointResult res = C13NApplication.ActiveAcadEditor.GetPoint(promptOption);
                if (res.Status == PromptStatus.OK)
                    point = res.Value;
                return res.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                throw new InvalidOperationException("Prompt point failed.", e);
            }
        }

        public static PromptStatus GetDouble(string promptString, double defaultValue, out double value)
        {
            try
            {
                PromptDoubleOptions optsSlope = new PromptDoubleOptions("\n" + promptString);
                optsSlope.DefaultValue = defaultValue;
                PromptDoubleResult resSlope = C13NApplication.ActiveAcadEditor.GetDouble(optsSlope);
                // A cancelled or otherwise unsuccessful prompt still puts defaultValue in value,
                // so callers must check the status to tell a real entry from the fallback.
                if (resSlope.Status == PromptStatus.OK)
                    value = resSlope.Value;
                else
                    value = defaultValue;
                return resSlope.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                throw new InvalidOperationException("Prompt double failed.", e);
            }
        }

        public static PromptStatus GetAngle(string promptString, double defaultValue, out double radian)
        {
            try
            {
                PromptAngleOptions optsAngle = new PromptAngleOptions("\n" + promptString);
                optsAngle.DefaultValue = defaultValue;
                // Editor.GetAngle returns radians, so defaultValue and radian are both in radians.
                PromptDoubleResult resAngle = C13NApplication.ActiveAcadEditor.GetAngle(optsAngle);
                if (resAngle.Status == PromptStatus.OK)
                    radian = resAngle.Value;
                else
                    radian = defaultValue;
                return resAngle.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                throw new InvalidOperationException("Prompt Angle failed.", e);
            }
        }

        public static PromptStatus GetInteger(string promptString, int defaultValue, out int value)
        {
            try
            {
                PromptIntegerOptions optsInteger = new PromptIntegerOptions("\n" + promptString);
                optsInteger.DefaultValue = defaultValue;
                PromptIntegerResult resInteger = C13NApplication.ActiveAcadEditor.GetInteger(optsInteger);
                // Same fallback as GetDouble: any non-OK status leaves defaultValue in value.
                if (resInteger.Status == PromptStatus.OK)
                    value = resInteger.Value;
                else
                    value = defaultValue;
                return resInteger.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                throw new InvalidOperationException("Prompt Integer failed.", e);
            }
        }

        public static PromptStatus GetString(string promptString, out string value)
        {
            // Starts empty, so a cancelled prompt yields String.Empty.
            value = String.Empty;
            try
            {
                PromptStringOptions optsString = new PromptStringOptions("\n" + promptString);
                PromptResult res = C13NApplication.ActiveAcadEditor.GetString(optsString);
                if (res.Status == PromptStatus.OK)
                    value = res.StringResult;
                return res.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                throw new InvalidOperationException("Prompt string failed.", e);
            }
        }

    }
}
