using System;

namespace CallaVik.common
{
    /// <summary>
    /// Thrown by DatabaseAccess when a statement fails; the message names the SQL.
    /// </summary>
    public class RenmeraException : Exception
    {
        public RenmeraException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
