/*
 * Maps a CORBA employee-lookup interface onto .NET types for IIOP.NET: a struct holding one
 * employee record, a user exception carrying a message, and a remote interface that returns one
 * record by ID or all records. The attributes tie each type to its IDL repository ID and fix the
 * order of fields on the wire.
 */
namespace JavaDotNetSampleInterface {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using Ch.Elca.Iiop;
    using Ch.Elca.Iiop.Idl;
    using Ch.Elca.Iiop.Interception;
    using InterfaceTypeAttribute = Ch.Elca.Iiop.Idl.InterfaceTypeAttribute;

    #region Types declarations

    [
     IdlStructAttribute(),
     RepositoryIDAttribute("IDL:JavaDotNetSampleInterface/Employee:1.0"),
     Serializable(),
     StructLayout(LayoutKind.Auto),
     ExplicitSerializationOrdered()
     ]
    public struct Employee : IIdlEntity {

        /// <summary>
        /// Fields are marshalled in order numbers 0 to 3, so these numbers must match the IDL
        /// member order of the peer.
        /// </summary>
        [ExplicitSerializationOrderNr(0)]
        public int ID;
        /// <summary>
        /// Marked as a narrow string, not a wide string, on the wire.
        /// </summary>
        [ExplicitSerializationOrderNr(1),
         StringValueAttribute(),
         WideCharAttribute(false)]
        public string FirstName;
        [ExplicitSerializationOrderNr(2),
         StringValueAttribute(),
         WideCharAttribute(false)]
        public string LastName;
        [ExplicitSerializationOrderNr(3)]
        public double Salary;

        public Employee(int ID, String FirstName, String LastName, double Salary) {
            this.ID = ID;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Salary = Salary;
        }

    }
    #endregion
    #region Exceptions declarations

    [Serializable(),
     ExplicitSerializationOrdered(),
     RepositoryIDAttribute("IDL:JavaDotNetSampleInterface/CustomException:1.0")]
    public class CustomException : AbstractUserException, IIdlEntity {

        [StringValueAttribute(),
         WideCharAttribute(false),
         ExplicitSerializationOrderNr(0)]
        public string Message;

        public CustomException() {}

        /// <summary>
        /// Stores Message under the key "Message", and the protected constructor below reads that
        /// same key, so the two must change together.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Message", Message, typeof(string));
        }

        protected CustomException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Message = (string) info.GetValue("Message", typeof(string));
        }

    }
    #endregion
    #region Interfaces

    [
     InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface),
     RepositoryIDAttribute("IDL:JavaDotNetSampleInterface/Employees:1.0")
     ]
    public interface Employees : IIdlEntity {
        /// <summary>
        /// Declaring CustomException lets that IDL user exception from GetByID reach callers as a
        /// .NET exception.
        /// </summary>
        [FromIdlName("GetByID"),
         ThrowsIdlExceptionAttribute(typeof(CustomException))
        ]
        Employee GetByID(int id);


        /// <summary>
        /// A bound of 0 marks the returned array as an unbounded IDL sequence.
        /// </summary>
        [return : IdlSequence(0L)]
        [FromIdlName("GetAll")]
        Employee[] GetAll();

    }
    #endregion
}
