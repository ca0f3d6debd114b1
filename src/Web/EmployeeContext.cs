namespace ComboxInDataForm.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.ServiceModel.Web;
    using System.Xml.Serialization;
    using ComboxInDataForm.Web;
    
    
    /// <summary>
    /// Client context for the employee service; each instance keeps its own entity cache, so
    /// entities loaded through one instance are not visible in another.
    /// </summary>
    public sealed class EmployeeContext : DomainContext
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeContext"/> class.
        /// </summary>
        public EmployeeContext() : 
                this(new WebDomainClient<IEmployeeServiceContract>(new System.Uri("ComboxInDataForm-Web-EmployeeService.svc", System.UriKind.Relative)))
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeContext"/> class.
        /// </summary>
        /// <param name="serviceUri">Uri to the Web source.</param>
        public EmployeeContext(System.Uri serviceUri) : 
                this(new WebDomainClient<IEmployeeServiceContract>(serviceUri))
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeContext"/> class.
        /// </summary>
        /// <param name="domainClient">Instance of the <see cref="DomainClient"/> class used to communicate with the WCF service.</param>
        public EmployeeContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }
        
        /// <summary>
        /// Gets the set of <see cref="Department"/> entities that can be queried using this <see
        /// cref="EmployeeContext"/> instance.
        /// </summary>
        public EntitySet<Department> Departments
        {
            get
            {
                // The set must have been created by the container; GetEntitySet for a type not
                // registered in EmployeeContextEntityContainer fails.
                return this.EntityContainer.GetEntitySet<Department>();
            }
        }
        
        /// <summary>
        /// Gets the set of <see cref="Employee"/> entities that can be queried using this <see
        /// cref="EmployeeContext"/> instance.
        /// </summary>
        public EntitySet<Employee> Employees
        {
            get
            {
                return this.EntityContainer.GetEntitySet<Employee>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery`1"/> based on the 'GetDepartments' query that returns all entities.
        /// </summary>
        /// <returns>Returns the newly created <see cref="EntityQuery`1"/>.</returns>
        public EntityQuery<Department> GetDepartmentsQuery()
        {
            // The method name passed here must match this method, since validation is looked up by
            // that name.
            this.ValidateMethod("GetDepartmentsQuery", null);
            // The query name must match the service operation name, here GetDepartments with no
            // parameters.
            return this.CreateQuery<Department>("GetDepartments", null, false, true);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery`1"/> based on the 'GetEmployees' query that returns all entities.
        /// </summary>
        /// <returns>Returns the newly created <see cref="EntityQuery`1"/>.</returns>
        public EntityQuery<Employee> GetEmployeesQuery()
        {
            this.ValidateMethod("GetEmployeesQuery", null);
            // GetEmployees takes no parameters; the two boolean flags are the same as for
            // GetDepartmentsQuery.
            return this.CreateQuery<Employee>("GetEmployees", null, false, true);
        }
        
        /// <summary>
        /// Creates the <see cref="EntityContainer"/> for loading and managing
        /// <see cref="Entity"/> objects retrieved by this <see cref="DomainContext"/>.
        /// </summary>
        /// <returns>Returns a new container instance.</returns>
        protected override EntityContainer CreateEntityContainer()
        {
            // Overriding this swaps in the container that registers both entity sets; without it
            // Departments and Employees would have no set to return.
            return new EmployeeContextEntityContainer();
        }
        
        /// <summary>
        /// Service contract used by the DomainClient to communicate with the underlying service.
        /// </summary>
        [ServiceContractAttribute()]
        public interface IEmployeeServiceContract
        {
            
            /// <summary>
            /// Begins asynchronous invocation of the 'GetDepartments' operation.
            /// </summary>
            /// <param name="callback">An optional asynchronous callback to be called when the request is complete.</param>
            /// <param name="asyncState">An optional user-supplied state object to be passed to the <paramref name="callback"/> method.</param>
            /// <returns>An <see cref="IAsyncResult"/> that represents the asynchronous invocation.</returns>
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/EmployeeService/GetDepartmentsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EmployeeService/GetDepartments", ReplyAction="http://tempuri.org/EmployeeService/GetDepartmentsResponse")]
            [WebGetAttribute()]
            System.IAsyncResult BeginGetDepartments(AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Gets the results of the asynchronous invocation of the 'GetDepartments' operation.
            /// </summary>
            /// <param name="result">The result returned from a previous call to BeginGetDepartments.</param>
            /// <returns>The result of the EmployeeService.GetDepartments operation.</returns>
            QueryResult<Department> EndGetDepartments(IAsyncResult result);
            
            /// <summary>
            /// Begins asynchronous invocation of the 'GetEmployees' operation.
            /// </summary>
            /// <param name="callback">An optional asynchronous callback to be called when the request is complete.</param>
            /// <param name="asyncState">An optional user-supplied state object to be passed to the <paramref name="callback"/> method.</param>
            /// <returns>An <see cref="IAsyncResult"/> that represents the asynchronous invocation.</returns>
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/EmployeeService/GetEmployeesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [WebGetAttribute()]
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EmployeeService/GetEmployees", ReplyAction="http://tempuri.org/EmployeeService/GetEmployeesResponse")]
            System.IAsyncResult BeginGetEmployees(AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Gets the results of the asynchronous invocation of the 'GetEmployees' operation.
            /// </summary>
            /// <param name="result">The result returned from a previous call to BeginGetEmployees.</param>
            /// <returns>The result of the EmployeeService.GetEmployees operation.</returns>
            QueryResult<Employee> EndGetEmployees(IAsyncResult result);
            
            /// <summary>
            /// Begins asynchronous invocation of the 'SubmitChanges' operation.
            /// </summary>
            /// <param name="changeSet">The set of add, remove and change operations to invoke on the service.</param>
            /// <param name="callback">An optional asynchronous callback to be called when the request is complete.</param>
            /// <param name="asyncState">An optional user-supplied state object to be passed to the <paramref name="callback"/> method.</param>
            /// <returns>An <see cref="IAsyncResult"/> that represents the asynchronous invocation.</returns>
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/EmployeeService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EmployeeService/SubmitChanges", ReplyAction="http://tempuri.org/EmployeeService/SubmitChangesResponse")]
            System.IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Gets the results of the asynchronous invocation of the 'SubmitChanges' operation.
            /// </summary>
            /// <param name="result">The result returned from a previous call to BeginSubmitChanges.</param>
            /// <returns>The result of the EmployeeService.SubmitChanges operation.</returns>
            IEnumerable<ChangeSetEntry> EndSubmitChanges(IAsyncResult result);
        }
        
        /// <summary>
        /// Implementation of the <see cref="EntityContainer"/> for the model .
        /// </summary>
        internal sealed class EmployeeContextEntityContainer : EntityContainer
        {
            
            /// <summary>
            /// Initializes a new instance of the <see cref="EmployeeContextEntityContainer"/> class.
            /// </summary>
            public EmployeeContextEntityContainer()
            {
                // Both sets allow all operations, so employees and departments can be added,
                // edited and removed before SubmitChanges.
                this.CreateEntitySet<Department>(EntitySetOperations.All);
                this.CreateEntitySet<Employee>(EntitySetOperations.All);
            }
        }
    }
}
