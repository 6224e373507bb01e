// Stand-in for the Unity engine, the host of LevelConfig: only the members that the project calls.
// It is not the engine; it lets the component be created and run outside Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public readonly Transform transform = new Transform();

		public string name
		{
			get { return transform.name; }
			set { transform.name = value; }
		}

		/// <summary>
		/// Unity's serializer never leaves a component's serialized fields null, so every public
		/// field of a list or [Serializable] class type that is still null gets a new empty instance.
		/// </summary>
		public MonoBehaviour()
		{
			foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				var type = field.FieldType;
				bool serializable = (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) || (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false));
				if (serializable && field.GetValue(this) == null)
					field.SetValue(this, Activator.CreateInstance(type));
			}
		}
	}

	public class Transform
	{
		public string name;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
