/*
 * Wraps the AutoCAD editor's interactive prompts for points, numbers, strings and entity picks
 * behind static helpers that share one pattern: build an options object with a newline-prefixed
 * prompt, call the matching method on C13NApplication.ActiveAcadEditor, copy the value to the out
 * parameter only when the status is OK, and return that status. A generic class limits entity
 * picks to one Civil 3D entity type, and small subclasses fix that type and take their prompt and
 * reject text from project resources. AutoCAD runtime exceptions are rethrown as
 * InvalidOperationException with the original kept as the inner exception, while other exceptions
 * pass through. C13NForm is an empty Form subclass serving as a dialog base.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Land.DatabaseServices;
using Autodesk.Civil.Roadway.DatabaseServices;

namespace BelriRio
{
    /// <summary>
    /// 交互输入点
    /// </summary>
    public class C13NPromptInput
    {
        /// <summary>
        /// 交互输入点
        /// </summary>
        /// <param name="promptString">交互提示信息</param>
        /// <param name="point">鼠标位置</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetPoint(string promptString, out Point3d point)
        {
            // Assigned before the try so the out parameter is defined on every path; when the user
            // cancels or gives anything other than a point, the caller gets the origin with a
            // non-OK status, so check the status before trusting the point.
            point = Point3d.Origin;
            try
            {
                // The leading newline starts the prompt on a fresh command line instead of
                // appending it to text already shown there.
                PromptPointOptions options = new PromptPointOptions("\n" + promptString);
                options.AllowArbitraryInput = true;
                PromptPointResult result = C13NApplication.ActiveAcadEditor.GetPoint(options);
                // Only an OK result carries a usable Value; any other status is handed back
                // unchanged for the caller to act on.
                if (result.Status == PromptStatus.OK)
                {
                    point = result.Value;
                }
                return result.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exception)
            {
                // Only AutoCAD runtime exceptions are caught here; wrapping them with the original
                // as inner exception gives callers a single standard type to catch.
                throw new InvalidOperationException("Prompt point failed.", exception);
            }
        }

        /// <summary>
        /// 交互输入点
        /// </summary>
        /// <param name="promptString">交互提示信息</param>
        /// <param name="basePoint">基点</param>
        /// <param name="point">鼠标位置</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetPoint(string promptString, Point3d basePoint, out Point3d point)
        {
            point = Point3d.Origin;
            try
            {
                PromptPointOptions options = new PromptPointOptions("\n" + promptString);
                // UseBasePoint must also be true for BasePoint to take effect; together they make
                // the editor draw a rubber-band line from basePoint to the cursor.
                options.BasePoint = basePoint;
                options.UseBasePoint = true;
                options.AllowArbitraryInput = true;
                PromptPointResult result = C13NApplication.ActiveAcadEditor.GetPoint(options);
                if (result.Status == PromptStatus.OK)
                {
                    point = result.Value;
                }
                return result.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exception)
            {
                throw new InvalidOperationException("Prompt point failed.", exception);
            }
        }

        /// <summary>
        ///  交互输入double型值
        /// </summary>
        /// <param name="promptString">交互提示信息</param>
        /// <param name="defaultValue">默认值</param>
        /// <param name="value">输入double对应的值</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetDouble(string promptString, double defaultValue, out double value)
        {
            // Zero, not defaultValue, is returned whenever the status is not OK; for example, a
            // cancelled prompt with defaultValue 5.0 still yields value 0.
            value = 0;
            try
            {
                PromptDoubleOptions options = new PromptDoubleOptions("\n" + promptString);
                options.DefaultValue = defaultValue;
                PromptDoubleResult result = C13NApplication.ActiveAcadEditor.GetDouble(options);
                if (result.Status == PromptStatus.OK)
                {
                    value = result.Value;
                }
                return result.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exception)
            {
                throw new InvalidOperationException("Prompt double failed.", exception);
            }
        }

        /// <summary>
        /// 交互输入字符串
        /// </summary>
        /// <param name="promptString">交互提示信息</param>
        /// <param name="value">输入字符的对应的值</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetString(string promptString, out string value)
        {
            // An empty string comes back on any non-OK status, so check the returned status rather
            // than the string to tell a cancel from an accepted entry.
            value = string.Empty;
            try
            {
                PromptStringOptions options = new PromptStringOptions("\n" + promptString);
                PromptResult result = C13NApplication.ActiveAcadEditor.GetString(options);
                if (result.Status == PromptStatus.OK)
                {
                    value = result.StringResult;
                }
                return result.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exception)
            {
                throw new InvalidOperationException("Prompt string failed.", exception);
            }
        }
    }

    /// <summary>
    /// 交互选取实体
    /// </summary>
    /// <typeparam name="Type">待选取实体类型</typeparam>
    public class C13NPromptEntity<Type> where Type : Autodesk.Civil.DatabaseServices.Entity
    {
        /// <summary>
        /// 交互选取实体
        /// </summary>
        /// <param name="message">提示信息</param>
        /// <param name="rejectMessage">不合适时的提示</param>
        /// <param name="objectId">实体Id</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetEntity(string message, string rejectMessage, out ObjectId objectId)
        {
            // Routes through the four-argument overload and discards the picked point, so both
            // overloads share one prompt and error path.
            Point3d point;
            return C13NPromptEntity<Type>.GetEntity(message, rejectMessage, out objectId, out point);
        }

        /// <summary>
        /// 交互选取实体
        /// </summary>
        /// <param name="message">提示信息</param>
        /// <param name="rejectMessage">不合适时的提示</param>
        /// <param name="objectId">实体Id</param>
        /// <param name="pickedPoint">鼠标位置</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetEntity(string message, string rejectMessage, out ObjectId objectId, out Point3d pickedPoint)
        {

            // Null id and origin are what the caller receives for every non-OK status.
            objectId = ObjectId.Null;
            pickedPoint = Point3d.Origin;
            try
            {
                PromptEntityOptions options = new PromptEntityOptions("\n" + message);
                // The reject message is set before AddAllowedClass because the editor requires one
                // to exist before allowed classes are added; swapping these two calls makes
                // AddAllowedClass throw.
                options.SetRejectMessage("\n" + rejectMessage);
                // Passing false accepts Type and any class derived from it, so picking an entity
                // of a subclass is not rejected.
                options.AddAllowedClass(typeof(Type), false);
                PromptEntityResult result = C13NApplication.ActiveAcadEditor.GetEntity(options);
                if (result.Status == PromptStatus.OK)
                {
                    objectId = result.ObjectId;
                    // PickedPoint is where the user clicked, not necessarily a point on the
                    // entity's geometry.
                    pickedPoint = result.PickedPoint;
                }
                return result.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exception)
            {
                throw new InvalidOperationException("Prompt entity failed.", exception);
            }
        }
    }

    /// <summary>
    /// 交互选取曲面
    /// </summary>
    public class C13NPromptSurface : C13NPromptEntity<Autodesk.Civil.Land.DatabaseServices.Surface>
    {
        /// <summary>
        /// 交互选取曲面
        /// </summary>
        /// <param name="objectId">实体Id</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetEntity(out ObjectId objectId)
        {
            // Both prompt and reject text come from project resources, so rewording means editing
            // those resource entries rather than this call.
            return C13NPromptEntity<Autodesk.Civil.Land.DatabaseServices.Surface>.GetEntity(Properties.Resources.PromptSelSurface,
                Properties.Resources.str_PromptSurfaceReject, out objectId);
        }
    }

    /// <summary>
    /// 交互选取线路
    /// </summary>
    public class C13NPromptAlignment : C13NPromptEntity<Autodesk.Civil.Land.DatabaseServices.Alignment>
    {
        /// <summary>
        /// 交互选取线路
        /// </summary>
        /// <param name="objectId">实体Id</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetEntity(out ObjectId objectId)
        {
            // This one-argument GetEntity is an added static overload, not an override; the
            // explicit generic call resolves to the three-argument version.
            return C13NPromptEntity<Autodesk.Civil.Land.DatabaseServices.Alignment>.GetEntity(Properties.Resources.PromptSelAlignment,
                Properties.Resources.str_PromptAlignmentReject, out objectId);
        }
    }

    /// <summary>
    /// 交互选取路线
    /// </summary>
    public class C13NPromptCorridor : C13NPromptEntity<Autodesk.Civil.Roadway.DatabaseServices.Corridor>
    {
        /// <summary>
        /// 交互选取路线
        /// </summary>
        /// <param name="objectId">实体Id</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetEntity(out ObjectId objectId)
        {
            // Restricts picks to Corridor and classes derived from it, discarding the picked
            // point.
            return C13NPromptEntity<Autodesk.Civil.Roadway.DatabaseServices.Corridor>.GetEntity(Properties.Resources.PromptPickCorridor,
                Properties.Resources.str_PromptCorridorReject, out objectId);
        }
    }

    /// <summary>
    /// 交互选取纵断面
    /// </summary>
    public class C13NPromptProfile : C13NPromptEntity<Autodesk.Civil.Land.DatabaseServices.Profile>
    {
        /// <summary>
        /// 交互选取纵断面
        /// </summary>
        /// <param name="objectId">实体Id</param>
        /// <returns>操作状态</returns>
        public static PromptStatus GetEntity(out ObjectId objectId)
        {
            // Returns the editor status unchanged; objectId stays ObjectId.Null unless the status
            // is OK.
            return C13NPromptEntity<Autodesk.Civil.Land.DatabaseServices.Profile>.GetEntity(Properties.Resources.PromptSelProfile,
                Properties.Resources.str_PromptProfileReject, out objectId);
        }
    }

    /// <summary>
    /// 对话框基类
    /// </summary>
    public class C13NForm : Form
    {
    }
}
