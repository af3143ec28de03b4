/*
 * Maps an element's type and stereotype pair to a fixed width and height. The static factory joins
 * the two strings, parses the result as a name of the private enum, and switches on it to pick a
 * size. Input that does not parse, or that parses to a value with no case, gets the fallback of
 * 100 wide by -100 high. Instances cannot change: both fields are set once by one of the two
 * private constructors, so the factory is the only way to get one. Every size it returns has a
 * negative height.
 */
using System;

namespace EaInfoportT3.EAInfoport.SizedObject
{
    public class SizedObject
    {
        /// <summary>
        /// Both readonly fields are assigned only in the constructors, so a returned size never
        /// changes afterwards.
        /// </summary>
        private readonly int height;
        private readonly int width;

        /// <summary>
        /// Width comes before height here, while the fields are declared height first, so every
        /// call in the factory uses named arguments to keep the two from being swapped.
        /// </summary>
        private SizedObject(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Fallback size, used both when parsing fails and by the switch default.
        /// </summary>
        private SizedObject()
        {
            height = -100;
            width = 100;
        }

        public int Height
        {
            get { return height; }
        }

        public int Width
        {
            get { return width; }
        }
        
        /// <summary>
        /// The two strings are joined with no separator, so "Class" + "ArchiMate_Goal" becomes
        /// "ClassArchiMate_Goal" and yields 100 by -70. An empty stereotype leaves "Class" + "" =
        /// "Class", which yields 100 by -80. A null string adds nothing to the concatenation.
        /// </summary>
        public static SizedObject GetSizedObjectByEaType(string type, string stereotype)
        {
            // This overload of Enum.TryParse is case-sensitive, so "class" falls to the fallback
            // size. It also accepts numeric text: "5" parses to the sixth member, Note, and gives
            // 120 by -60.
            if (!Enum.TryParse(type + stereotype, out SizedTypes sizedType))
            {
                return new SizedObject();
            }

            // Several groups below return identical sizes. They are kept as separate case lists,
            // so any one group can be resized without touching the others.
            switch (sizedType)
            {
                // Every activity-based entry, here and in the next three groups, is 140 by -80.
                // That includes the plain Activity type with no stereotype.
                case SizedTypes.ActivityArchiMate_ApplicationProcess:
                case SizedTypes.ActivityArchiMate_ApplicationFunction:
                case SizedTypes.ActivityArchiMate_ApplicationInteraction:
                case SizedTypes.ActivityArchiMate_ApplicationService:
                case SizedTypes.ActivityArchiMate_ApplicationEvent:
                    return new SizedObject(width: 140, height: -80);

                case SizedTypes.ActivityArchiMate_BusinessProcess:
                case SizedTypes.ActivityArchiMate_BusinessFunction:
                case SizedTypes.ActivityArchiMate_BusinessInteraction:
                case SizedTypes.ActivityArchiMate_BusinessService:
                case SizedTypes.ActivityArchiMate_BusinessEvent:
                case SizedTypes.ActivityArchiMate_ImplementationEvent:
                case SizedTypes.ActivityArchiMate_ValueStream:
                    return new SizedObject(width: 140, height: -80);

                case SizedTypes.ActivityArchiMate_TechnologyProcess:
                case SizedTypes.ActivityArchiMate_TechnologyFunction:
                case SizedTypes.ActivityArchiMate_TechnologyInteraction:
                case SizedTypes.ActivityArchiMate_TechnologyService:
                case SizedTypes.ActivityArchiMate_TechnologyEvent:
                    return new SizedObject(width: 140, height: -80);

                case SizedTypes.Activity:
                    return new SizedObject(width: 140, height: -80);

                case SizedTypes.Class:
                    return new SizedObject(width: 100, height: -80);

                // These Class, Interface and Component stereotypes all share the 90 by -70 size.
                // That is narrower than the 100 by -80 used for a plain Class.
                case SizedTypes.ClassArchiMate_ApplicationCollaboration:
                case SizedTypes.ClassArchiMate_DataObject:
                case SizedTypes.InterfaceArchiMate_ApplicationInterface:
                case SizedTypes.ComponentArchiMate_ApplicationComponent:
                case SizedTypes.ClassArchiMate_BusinessActor:
                case SizedTypes.ClassArchiMate_BusinessRole:
                case SizedTypes.ClassArchiMate_BusinessCollaboration:
                case SizedTypes.ClassArchiMate_BusinessObject:
                case SizedTypes.ClassArchiMate_Contract:
                case SizedTypes.ClassArchiMate_Representation:
                case SizedTypes.ClassArchiMate_Product:
                case SizedTypes.InterfaceArchiMate_BusinessInterface:
                case SizedTypes.ClassArchiMate_Deliverable:
                case SizedTypes.ClassArchiMate_Plateau:
                case SizedTypes.ClassArchiMate_Gap:
                case SizedTypes.ClassArchiMate_Location:
                case SizedTypes.ClassArchiMate_Node:
                case SizedTypes.ClassArchiMate_Device:
                case SizedTypes.ClassArchiMate_SystemSoftware:
                case SizedTypes.ClassArchiMate_TechnologyCollaboration:
                case SizedTypes.ClassArchiMate_Path:
                case SizedTypes.ClassArchiMate_CommunicationNetwork:
                case SizedTypes.ClassArchiMate_Artifact:
                case SizedTypes.InterfaceArchiMate_TechnologyInterface:
                    return new SizedObject(width: 90, height: -70);

                // Same height as its neighbours, but 15 units wider than the 90 used for the group
                // above.
                case SizedTypes.ClassArchiMate_WorkPackage:
                    return new SizedObject(width: 105, height: -70);

                case SizedTypes.Interface:
                    return new SizedObject(width: 100, height: -100);
                
                case SizedTypes.Component:
                    return new SizedObject(width: 120, height: -70);

                case SizedTypes.ClassArchiMate_Stakeholder:
                case SizedTypes.ClassArchiMate_Driver:
                case SizedTypes.ClassArchiMate_Assessment:
                case SizedTypes.ClassArchiMate_Meaning:
                case SizedTypes.ClassArchiMate_Goal:
                case SizedTypes.ClassArchiMate_Outcome:
                case SizedTypes.ClassArchiMate_Principle:
                case SizedTypes.ClassArchiMate_Requirement:
                case SizedTypes.ClassArchiMate_Constraint:
                case SizedTypes.ClassArchiMate_Resource:
                case SizedTypes.ClassArchiMate_Capability:
                case SizedTypes.ClassArchiMate_CourseOfAction:
                    // Every stereotype in this list gets 100 by -70. Value is handled apart from
                    // them and is 10 units wider.
                    return new SizedObject(width: 100, height: -70);

                case SizedTypes.ClassArchiMate_Value:
                    return new SizedObject(width: 110, height: -70);

                case SizedTypes.Text:
                    // Text is the widest and flattest shape in the table, at 250 by -30.
                    return new SizedObject(width: 250, height: -30);

                case SizedTypes.Note:
                    return new SizedObject(width: 120, height: -60);

                // Every named enum member has a case above. This branch is therefore reached only
                // by an undefined numeric value such as "999", which TryParse accepts without a
                // range check.
                default:
                    return new SizedObject();
            }
        }

        /// <summary>
        /// Member names must equal type + stereotype exactly for parsing to match. Declaration
        /// order sets the underlying values from 0, so reordering changes what numeric input such
        /// as "0" (now Class) resolves to.
        /// </summary>
        private enum SizedTypes
        {
            Class,
            Interface,
            Component,
            Activity,
            Text,
            Note,

            ClassArchiMate_ApplicationCollaboration,
            ClassArchiMate_DataObject,
            InterfaceArchiMate_ApplicationInterface,
            ComponentArchiMate_ApplicationComponent,

            ActivityArchiMate_ApplicationProcess,
            ActivityArchiMate_ApplicationFunction,
            ActivityArchiMate_ApplicationInteraction,
            ActivityArchiMate_ApplicationService,
            ActivityArchiMate_ApplicationEvent,

            ClassArchiMate_BusinessActor,
            ClassArchiMate_BusinessRole,
            ClassArchiMate_BusinessCollaboration,
            ClassArchiMate_BusinessObject,
            ClassArchiMate_Contract,
            ClassArchiMate_Representation,
            ClassArchiMate_Product,
            InterfaceArchiMate_BusinessInterface,

            ActivityArchiMate_BusinessProcess,
            ActivityArchiMate_BusinessFunction,
            ActivityArchiMate_BusinessInteraction,
            ActivityArchiMate_BusinessService,
            ActivityArchiMate_BusinessEvent,

            ClassArchiMate_WorkPackage,
            ClassArchiMate_Deliverable,
            ClassArchiMate_Plateau,
            ClassArchiMate_Gap,
            ActivityArchiMate_ImplementationEvent,

            ClassArchiMate_Stakeholder,
            ClassArchiMate_Driver,
            ClassArchiMate_Assessment,
            ClassArchiMate_Value,
            ClassArchiMate_Meaning,
            ClassArchiMate_Goal,
            ClassArchiMate_Outcome,
            ClassArchiMate_Principle,
            ClassArchiMate_Requirement,
            ClassArchiMate_Constraint,
            ClassArchiMate_Resource,
            ClassArchiMate_Capability,
            ClassArchiMate_CourseOfAction,

            ClassArchiMate_Location,
            ActivityArchiMate_ValueStream,
            ClassArchiMate_Node,
            ClassArchiMate_Device,
            ClassArchiMate_SystemSoftware,
            ClassArchiMate_TechnologyCollaboration,
            ClassArchiMate_Path,
            ClassArchiMate_CommunicationNetwork,
            ClassArchiMate_Artifact,
            InterfaceArchiMate_TechnologyInterface,

            ActivityArchiMate_TechnologyProcess,
            ActivityArchiMate_TechnologyFunction,
            ActivityArchiMate_TechnologyInteraction,
            ActivityArchiMate_TechnologyService,
            ActivityArchiMate_TechnologyEvent
        }
    }
}
