/*
 * Classifies CommandType values: whether a type is one of the six Previous drag or repeat
 * variants, with or without Shift, or is the chatbot completion type.
 */
namespace Talretec.Controls
{
	public class CommandTypeUtil
	{
		public static bool IsPrevious(CommandType type)
		{
			// Any other value, including every non-Previous type, falls through to false.
			if (type == CommandType.Previous_Drag || type == CommandType.Previous_RepeatDown || type == CommandType.Previous_RepeatUp || type == CommandType.Previous_ShiftDrag
				|| type == CommandType.Previous_ShiftRepeatDown || type == CommandType.Previous_ShiftRepeatUp)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
        public static bool IsChatbot(CommandType type)
        {
            if (type == CommandType.Done_Chatbot)
                return true;
            else
                return false;
        }
    }
}
