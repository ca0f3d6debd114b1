// Stands in for the app's web part, ComboxInDataForm.Web's EmployeeService: serves its two queries from data.json.
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))!;
foreach (var rows in new[] { "Departments", "Employees" })
    app.MapGet("/ComboxInDataForm-Web-EmployeeService.svc/Get" + rows, () => Results.Content(data[rows]!.ToJsonString(), "application/json"));
app.Run();
