/*
 * Static helpers that ask the user, in the active editor, to pick entities of given .NET types.
 * Select collects several objects through a selection filter built from each type's DXF name. Get
 * picks one entity of an allowed class. The GetSurface, GetAlignment, GetProfile and GetCorridor
 * shortcuts call Get with Civil 3D types and resource prompt texts.
 */
using System;
using System.Collections.Generic;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;

using adb=Autodesk.AutoCAD.DatabaseServices;

using BelriRio.Properties;

namespace BelriRio.Lib
{
    public class PromptEntity
    {
        public static PromptStatus Select(ICollection<Type> entityTypes, string message, out ObjectId[] objectIds)
        {
            List<TypedValue> filterList = new List<TypedValue>();
            // The "<or" and "or>" operators wrap one DxfCode.Start entry per type, so an object
            // passes when its DXF name matches any of them.
            filterList.Add(new TypedValue((int)DxfCode.Operator, "<or"));
            foreach (Type type in entityTypes)
            {
                filterList.Add(CreateEntityFilter(type));
            }
            filterList.Add(new TypedValue((int)DxfCode.Operator, "or>"));
            SelectionFilter filter = new SelectionFilter(filterList.ToArray());
            PromptSelectionOptions opts = new PromptSelectionOptions();
            opts.MessageForAdding = message;
            PromptSelectionResult res = C13NApplication.ActiveAcadEditor.GetSelection(opts, filter);
            // On cancel or any other non-OK status the caller gets an empty array rather than
            // null, alongside that status.
            if (res.Status == PromptStatus.OK)
            {
                objectIds = res.Value.GetObjectIds();
            }
            else
            {
                objectIds = new ObjectId[0];
            }
            return res.Status;
        }

        public static PromptStatus Get(Type entityType, string message, string rejectMessage, out ObjectId objectId, out Point3d pickedPoint)
        {
            // Outputs are preset so they hold Null and the origin whenever the pick does not
            // succeed.
            objectId = ObjectId.Null;
            pickedPoint = Point3d.Origin;
            try
            {
                PromptEntityOptions opts = new PromptEntityOptions("\n" + message);
                // AutoCAD requires the reject message to be set before AddAllowedClass is called.
                // Passing false there lets classes derived from entityType be picked too.
                opts.SetRejectMessage("\n" + rejectMessage);
                opts.AddAllowedClass(entityType, false);

                PromptEntityResult res = C13NApplication.ActiveAcadEditor.GetEntity(opts);
                if (res.Status == PromptStatus.OK)
                {
                    objectId = res.ObjectId;
                    pickedPoint = res.PickedPoint;
                }
                return res.Status;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                // AutoCAD runtime errors reach callers as InvalidOperationException with the
                // original kept as the inner exception.
                throw new InvalidOperationException("Prompt entity failed.", e);
            }
        }

        public static PromptStatus Get(Type entityType, string message, string rejectMessage, out ObjectId objectId)
        {
            Point3d pickedPoint;
            return PromptEntity.Get(entityType, message, rejectMessage, out objectId, out pickedPoint);
        }

        public static PromptStatus GetSurface(out ObjectId objectId)
        {
            return PromptEntity.Get(typeof(Autodesk.Civil.DatabaseServices.Surface), Resources.PromptSelSurface, Resources.str_PromptSurfaceReject, out objectId);
        }

        public static PromptStatus GetAlignment(out ObjectId objectId)
        {
            return PromptEntity.Get(typeof(Alignment), Resources.PromptSelAlignment, Resources.str_PromptAlignmentReject, out objectId);
        }

        public static PromptStatus GetProfile(out ObjectId objectId)
        {
            return PromptEntity.Get(typeof(Profile), Resources.PromptSelProfile, Resources.str_PromptProfileReject, out objectId);
        }

        public static PromptStatus GetCorridor(out ObjectId objectId)
        {
            return PromptEntity.Get(typeof(Corridor), Resources.PromptPickCorridor, Resources.str_PromptCorridorReject, out objectId);
        }

        /// <summary>
        /// Looks up the type's RXClass and filters on its DXF name under group code DxfCode.Start.
        /// </summary>
        private static TypedValue CreateEntityFilter(Type entityType)
        {
            Autodesk.AutoCAD.Runtime.RXClass rxClassType = Autodesk.AutoCAD.Runtime.RXObject.GetClass(entityType);
            return new TypedValue((int)DxfCode.Start, rxClassType.DxfName);
        }

    }
}
