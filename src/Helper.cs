using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;

public static class Helper
{
	/// <summary>
	/// Serializes an object.
	/// </summary>
	/// <param name="toSerialize">To serialize.</param>
	/// <returns>The serialize.</returns>
	public static string Serialize<T>(this T toSerialize)
	{
		// T must be public with a parameterless constructor for XmlSerializer to handle it.
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
		StringWriter textWriter = new StringWriter();
		xmlSerializer.Serialize(textWriter, toSerialize);
		// The writer is never disposed. StringWriter holds no unmanaged resource.
		return textWriter.ToString();
	}

	/// <summary>
	/// Deserializes an xml string.
	/// </summary>
	/// <param name="toDeserialize">To deserialize.</param>
	/// <returns>The deserialize.</returns>
	public static T Deserialize<T>(this string toDeserialize)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
		StringReader textReader = new StringReader(toDeserialize);
		// Malformed XML or a root element that does not match T throws InvalidOperationException.
		return (T)xmlSerializer.Deserialize(textReader);
	}
}
