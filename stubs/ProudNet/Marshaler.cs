// Stand-in for ProudNet (Nettention.Proud): Marshaler, the static Write/Read of RMI arguments; each goes through the Message encoding of its type.
namespace Nettention.Proud
{
    /// <summary>
    /// Only five value types have overloads in this stub, while ProudNet's Marshaler covers more
    /// types.
    /// </summary>
    public class Marshaler
    {
        public static void Write(Message msg, bool value)
        {
            msg.Write(value);
        }

        public static bool Read(Message msg, out bool value)
        {
            return msg.Read(out value);
        }

        public static void Write(Message msg, int value)
        {
            msg.Write(value);
        }

        public static bool Read(Message msg, out int value)
        {
            return msg.Read(out value);
        }

        public static void Write(Message msg, ulong value)
        {
            msg.Write(value);
        }

        public static bool Read(Message msg, out ulong value)
        {
            return msg.Read(out value);
        }

        public static void Write(Message msg, float value)
        {
            msg.Write(value);
        }

        public static bool Read(Message msg, out float value)
        {
            return msg.Read(out value);
        }

        public static void Write(Message msg, string value)
        {
            msg.Write(value);
        }

        public static bool Read(Message msg, out string value)
        {
            return msg.Read(out value);
        }
    }
}
