namespace Hsl
{
    public sealed partial class HslFrame
    {
        /// <summary>
        /// Items of the selected shape's animation property set
        /// (GetSelectShapeAnimationProperty): the shape's own animation (a nested set), and in it
        /// the kind, rotation, motion path, target object and the set of all its events.
        /// </summary>
        public enum HslAnimationPropertyID
        {
            property_animation_own = 0x7301,
            property_animation_type = 0x7302,
            property_animation_rotation = 0x7303,
            property_animation_motion_path_type = 0x7304,
            property_animation_objectID = 0x7305,
            property_animation_all_event = 0x7306,
        }

        /// <summary>Kinds of a shape's own animation (property_animation_type).</summary>
        public enum HslItemAnimationType
        {
            item_animation_none = 0,
            item_animation_rotation = 1,
            item_animation_motion_path = 2,
        }

        /// <summary>Motion path kinds (property_animation_motion_path_type).</summary>
        public enum HslMotionPathType
        {
            path_type_none = 0,
            path_type_rotation = 1,
        }
    }
}
