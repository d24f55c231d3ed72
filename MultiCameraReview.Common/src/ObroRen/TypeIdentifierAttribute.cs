namespace ObroRen
{
	using System;

	/// <summary>
	/// Records the type-library identity (GUID and name) of the LAL interop types. The types of
	/// ObroRen are this assembly's own and are used by the client, the tests and the LAL stand-in;
	/// marked with the framework's TypeIdentifierAttribute they would be embedded interop types of a
	/// LinXInterop assembly that does not exist, and no other assembly could name them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Interface)]
	internal sealed class TypeIdentifierAttribute : Attribute
	{
		public TypeIdentifierAttribute(string scope, string identifier)
		{
			Scope = scope;
			Identifier = identifier;
		}

		public string Scope { get; private set; }

		public string Identifier { get; private set; }
	}
}
