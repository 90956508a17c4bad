// Stand-in for the host program's reply cast helper (CalroVex.XmlRpc.CastTo): turns the object a remote
// call gives into the type asked for, or its default when it is of another type.
namespace CalroVex.XmlRpc
{
    public static class CastTo<T>
    {
        /// <summary>The value as a <typeparamref name="T"/>; the default of T when it is null or of another type.</summary>
        public static T From(object value)
        {
            return value is T typed ? typed : default(T);
        }
    }
}
