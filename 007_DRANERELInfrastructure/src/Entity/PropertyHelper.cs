using System.Linq;

namespace DRANEREL.Infrastructure.Entity
{
    /// <summary>
    /// Reflection helpers that read or write a property by name.
    /// </summary>
    public static class PropertyHelper
    {
        /// <summary>
        /// Retrieve a value of a specified property in an object
        /// </summary>
        /// <param name="newEntity">A entity that the function will inspect for the specific property value</param>
        /// <param name="propertyName">The name of the property inside entity to find value of</param>
        /// <returns></returns>
        public static object GetPropertyValueIfExists(this object newEntity, string propertyName)
        {
            // Matches a public property by exact, case-sensitive name. When none matches, a boxed
            // false is returned, not null.
            var prop = newEntity.GetType().GetProperties().FirstOrDefault(p => p.Name == propertyName);
            if (prop == null)
            {
                return false;
            }
            return prop.GetValue(newEntity);
        }

        /// <summary>
        /// Returns true only after a successful set. A property without a setter, or a value of the
        /// wrong type, makes SetValue throw instead.
        /// </summary>
        public static bool SetPropertyValueIfExists(this object newEntity, string propertyName, object value)
        {
            var prop = newEntity.GetType().GetProperties().FirstOrDefault(p => p.Name == propertyName);
            if (prop == null)
            {
                return false;
            }
            prop.SetValue(newEntity, value);
            return true;
        }
    }
}
