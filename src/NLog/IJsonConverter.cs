using System.Text;

namespace NLog
{
	/// <summary>
	/// Handles conversion of property value for rendering with NLog
	/// </summary>
	public interface IJsonConverter
	{
		/// <summary>
		/// Serializes the provided value into valid JSON
		/// </summary>
		/// <param name="value">The value that should be converted to JSON</param>
		/// <param name="builder">Destination <see cref="T:System.Text.StringBuilder" /> for the serialized JSON value</param>
		/// <returns>Serialization was successful</returns>
		bool SerializeObject(object value, StringBuilder builder);
	}
}
