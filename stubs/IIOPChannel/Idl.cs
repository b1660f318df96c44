// Stand-in for IIOP.NET's IDL mapping types (Ch.Elca.Iiop.Idl), which no registry serves: only the
// marker attributes and the entity interface that the contract types use. Over .NET Remoting the
// types are marshalled by binary serialization, so these attributes carry no data.
using System;

namespace Ch.Elca.Iiop.Idl
{
	public interface IIdlEntity {}

	public enum IdlTypeInterface { ConcreteInterface }

	public class IdlStructAttribute : Attribute {}
	public class ExplicitSerializationOrderedAttribute : Attribute {}
	public class StringValueAttribute : Attribute {}

	public class RepositoryIDAttribute : Attribute {
		public RepositoryIDAttribute(string id){}
	}

	public class ExplicitSerializationOrderNrAttribute : Attribute {
		public ExplicitSerializationOrderNrAttribute(int orderNr){}
	}

	public class WideCharAttribute : Attribute {
		public WideCharAttribute(bool isAllowed){}
	}

	public class InterfaceTypeAttribute : Attribute {
		public InterfaceTypeAttribute(IdlTypeInterface type){}
	}

	public class FromIdlNameAttribute : Attribute {
		public FromIdlNameAttribute(string idlName){}
	}

	public class ThrowsIdlExceptionAttribute : Attribute {
		public ThrowsIdlExceptionAttribute(Type exceptionType){}
	}

	public class IdlSequenceAttribute : Attribute {
		public IdlSequenceAttribute(long bound){}
	}
}
