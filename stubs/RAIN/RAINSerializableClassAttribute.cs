// Stand-in for RAIN AI (RAIN.Serialization): the attribute that marks a class RAIN's serializer writes.
using System;

namespace RAIN.Serialization
{
	public sealed class RAINSerializableClassAttribute : Attribute
	{
	}
}
