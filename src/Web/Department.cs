namespace ComboxInDataForm.Web
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The contract namespace must match the service's data contract namespace, or members
    /// deserialize as defaults.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ComboxInDataForm.Web")]
    public sealed class Department : Entity
    {
        
        private int _departmentID;
        
        private string _departmentName;
        
        private EntityRef<Employee> _employee;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Department"/> class.
        /// </summary>
        public Department()
        {
        }
        
        /// <summary>
        /// Gets or sets the 'DepartmentID' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int DepartmentID
        {
            get
            {
                return this._departmentID;
            }
            set
            {
                // Setting the same key skips validation and change notification, so rebinding an
                // unchanged value raises no event.
                if ((this._departmentID != value))
                {
                    // Validation runs before the field is written, so a value rejected here leaves
                    // the old key in place.
                    this.ValidateProperty("DepartmentID", value);
                    this._departmentID = value;
                    this.RaisePropertyChanged("DepartmentID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'DepartmentName' value.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(50)]
        public string DepartmentName
        {
            get
            {
                return this._departmentName;
            }
            set
            {
                if ((this._departmentName != value))
                {
                    // Changing is raised before validation so the entity can record the original
                    // value for change tracking before any edit.
                    this.RaiseDataMemberChanging("DepartmentName");
                    this.ValidateProperty("DepartmentName", value);
                    this._departmentName = value;
                    this.RaiseDataMemberChanged("DepartmentName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Employee' value.
        /// </summary>
        [Association("Department_Employee", "DepartmentID", "EmployeeID")]
        [XmlIgnore()]
        public Employee Employee
        {
            get
            {
                // The reference is created lazily on first read, so FilterEmployee is bound to
                // this instance only when needed.
                if ((this._employee == null))
                {
                    this._employee = new EntityRef<Employee>(this, "Employee", this.FilterEmployee);
                }
                return this._employee.Entity;
            }
            set
            {
                // Reading through the property ensures the lazy reference exists before its Entity
                // is cleared or replaced.
                Employee previous = this.Employee;
                if ((previous != value))
                {
                    this.ValidateProperty("Employee", value);
                    if ((previous != null))
                    {
                        // The old link is cleared on both sides before the new one is set;
                        // otherwise the previous employee would still point here and the two
                        // setters would recurse.
                        this._employee.Entity = null;
                        previous.Department = null;
                    }
                    this._employee.Entity = value;
                    if ((value != null))
                    {
                        value.Department = this;
                    }
                    this.RaisePropertyChanged("Employee");
                }
            }
        }
        
        /// <summary>
        /// Determines which Employee to be cached.
        /// </summary>
        /// <param name="entity">Object to be evaluated.</param>
        /// <returns>Returns true if the specified Employee object should be cached, otherwise false.</returns>
        private bool FilterEmployee(Employee entity)
        {
            // The association pairs this DepartmentID with an employee's EmployeeID, so department
            // 3 caches only the employee whose EmployeeID is 3.
            return (entity.EmployeeID == this.DepartmentID);
        }
        
        /// <summary>
        /// Returns the instance identifier.
        /// </summary>
        /// <returns>Returns an object that uniquely identifies the current instance.</returns>
        public override object GetIdentity()
        {
            // Identity is the key field, so two departments with equal DepartmentID are treated as
            // the same entity in the set.
            return this._departmentID;
        }
    }
}
