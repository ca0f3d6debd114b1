namespace ComboxInDataForm.Web
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.Xml.Serialization;
    
    
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ComboxInDataForm.Web")]
    public sealed class Employee : Entity
    {
        
        private EntityRef<Department> _department;
        
        private int _departmentID;
        
        private int _employeeID;
        
        private string _employeeName;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Employee"/> class.
        /// </summary>
        public Employee()
        {
        }
        
        /// <summary>
        /// Gets or sets the 'Department' value.
        /// </summary>
        [Association("Department_Employee", "DepartmentID", "DepartmentID", IsForeignKey=true)]
        [XmlIgnore()]
        public Department Department
        {
            get
            {
                if ((this._department == null))
                {
                    this._department = new EntityRef<Department>(this, "Department", this.FilterDepartment);
                }
                return this._department.Entity;
            }
            set
            {
                // Reading through the property creates the lazy reference before it is cleared or
                // replaced below.
                Department previous = this.Department;
                if ((previous != value))
                {
                    this.ValidateProperty("Department", value);
                    if ((previous != null))
                    {
                        // Both sides are unlinked before the new value is set, so the old
                        // department no longer points back and the paired setters stop at the
                        // equality check instead of looping.
                        this._department.Entity = null;
                        previous.Employee = null;
                    }
                    if ((value != null))
                    {
                        // The association copies the department key into the DepartmentID foreign key.
                        this.DepartmentID = value.DepartmentID;
                    }
                    else
                    {
                        // Clearing the department resets DepartmentID to 0.
                        this.DepartmentID = 0;
                    }
                    this._department.Entity = value;
                    if ((value != null))
                    {
                        // Setting the back reference last means the department's setter sees this
                        // employee already linked and returns at its equality check.
                        value.Employee = this;
                    }
                    this.RaisePropertyChanged("Department");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'DepartmentID' value.
        /// </summary>
        [DataMember()]
        public int DepartmentID
        {
            get
            {
                return this._departmentID;
            }
            set
            {
                if ((this._departmentID != value))
                {
                    // Changing precedes validation so change tracking keeps the original value
                    // even if validation then throws.
                    this.RaiseDataMemberChanging("DepartmentID");
                    this.ValidateProperty("DepartmentID", value);
                    this._departmentID = value;
                    this.RaiseDataMemberChanged("DepartmentID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'EmployeeID' value.
        /// </summary>
        [DataMember()]
        [Key()]
        [RoundtripOriginal()]
        public int EmployeeID
        {
            get
            {
                return this._employeeID;
            }
            set
            {
                // Equal values are ignored, so no change or validation event fires for a no-op
                // assignment.
                if ((this._employeeID != value))
                {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'EmployeeName' value.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(50)]
        public string EmployeeName
        {
            get
            {
                return this._employeeName;
            }
            set
            {
                if ((this._employeeName != value))
                {
                    this.RaiseDataMemberChanging("EmployeeName");
                    this.ValidateProperty("EmployeeName", value);
                    this._employeeName = value;
                    this.RaiseDataMemberChanged("EmployeeName");
                }
            }
        }
        
        /// <summary>
        /// Determines which Department to be cached.
        /// </summary>
        /// <param name="entity">Object to be evaluated.</param>
        /// <returns>Returns true if the specified Department object should be cached, otherwise false.</returns>
        private bool FilterDepartment(Department entity)
        {
            // The association matches department keys against this DepartmentID.
            return (entity.DepartmentID == this.DepartmentID);
        }
        
        /// <summary>
        /// Returns the instance identifier.
        /// </summary>
        /// <returns>Returns an object that uniquely identifies the current instance.</returns>
        public override object GetIdentity()
        {
            // Identity comes from EmployeeID, the primary key.
            return this._employeeID;
        }
    }
}
