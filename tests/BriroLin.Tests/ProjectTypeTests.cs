/*
 * Checks project types end to end against a TestServer. A type's custom fields survive a save and
 * reload with their field numbers, and values written under those numbers by one user reach the
 * other. A CustomField editor swaps its control when its type changes, and the project window
 * sends back only the values the user edited. Custom values are addressed as "_" plus the field
 * number, and every test builds its own users on the server that Dispose stops.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BriroLin.Projects;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class ProjectTypeTests : IDisposable
    {
        /// <summary>
        /// xUnit constructs the class once per test, so each test runs against its own new server.
        /// </summary>
        readonly TestServer server = new TestServer();

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void AProjectTypeRoundTripsAndItsFieldValuesReachTheOtherUser()
        {
            using (ManagerWrapper alice = server.NewUser("alice"))
            using (ManagerWrapper bob = server.NewUser("bob"))
            {
                using (ProjectDefinitionWrapper order = new ProjectDefinitionWrapper("Order"))
                {
                    // AddCustomField returns the field number, and the first two fields take 0 and
                    // 1.
                    Assert.Equal(0, order.AddCustomField("Customer", CustomFieldWrapper.FieldType.String, null, 10, 10));
                    Assert.Equal(1, order.AddCustomField("Size", CustomFieldWrapper.FieldType.ComboBox, new[] { "S", "M" }, 10, 50));
                    // Removing Customer frees number 0, and the next add reuses it, so Paid gets 0
                    // while Size keeps 1.
                    order.RemoveCustomField(0);
                    Assert.Equal(0, order.AddCustomField("Paid", CustomFieldWrapper.FieldType.CheckBox, null, 200, 10));
                    alice.SaveProjectDefinitions("alice", new[] { order });
                }
                // A separate manager logs in again, so the checks below read what the server
                // stored rather than the first session's objects.
                using (ManagerWrapper again = new ManagerWrapper(server.Config("alice", "alice-password")))
                {
                    again.Login();
                    using (ProjectDefinitionWrapper order = again.LoadProjectDefinition("alice", "Order"))
                    {
                        // Two fields remain, and the highest number in use is Size's 1, which is
                        // not simply the count minus one.
                        Assert.Equal(2, order.CustomFieldCount);
                        Assert.Equal(1, order.GetHighestUsedFieldNumber());
                        string name = null;
                        CustomFieldWrapper.FieldType type = default(CustomFieldWrapper.FieldType);
                        string[] options = null;
                        int x = 0, y = 0, valueIndex = 0;
                        // Position 0 in the list is now Size, and its valueIndex is still 1, so
                        // list order and field number differ after a removal.
                        order.GetCustomField(0, ref name, ref type, ref options, ref x, ref y, ref valueIndex);
                        Assert.Equal(new object[] { "Size", CustomFieldWrapper.FieldType.ComboBox, 10, 50, 1 }, new object[] { name, type, x, y, valueIndex });
                        Assert.Equal(new[] { "S", "M" }, options);
                    }
                    // Only saved types can be loaded, and an unknown type name raises
                    // ArgumentException.
                    Assert.Throws<ArgumentException>(() => again.LoadProjectDefinition("alice", "Invoice"));
                }

                string id;
                using (UserRoleWrapper evaluator = ProjectListTests.Evaluator())
                using (UserRoleWrapper worker = ProjectListTests.Worker())
                {
                    // The roles pair with the user list by position, so bob holds the worker role
                    // and needs this right for his UpdateField below.
                    worker.CanUpdateFields = true;
                    using (ProjectWrapper project = alice.CreateProject("Order 1", "", DateTime.Today, "Order", "alice", null, new[] { "alice", "bob" }, new[] { evaluator, worker }))
                        id = project.ID;
                }
                using (ProjectWrapper project = bob.GetProjectByID(id))
                {
                    Assert.Equal("Order", project.ProjectType);
                    // "_1" is Size's value key, while "Memo" is the project's own memo and not a
                    // custom field.
                    bob.UpdateField(project, new[] { "_1", "Memo" }, new[] { "M", "Rush" });
                }
                using (ProjectWrapper project = alice.GetProjectByID(id))
                {
                    Assert.Equal("M", project.GetFieldValue("_1"));
                    Assert.Equal("Rush", project.GetFieldValue("Memo"));
                    // "_0" belongs to Paid, which nobody set, so reading it fails with the same
                    // message as the unknown name Colour.
                    Assert.Contains("does not exist", Assert.Throws<ArgumentException>(() => project.GetFieldValue("_0")).Message);
                    Assert.Contains("does not exist", Assert.Throws<ArgumentException>(() => project.GetFieldValue("Colour")).Message);
                }
            }
        }

        [Fact]
        public void AFieldEditorIsBuiltOnADayFirstCultureAndReplacedWhenItsTypeChanges()
        {
            // The culture is switched to en-GB for the editor and restored in finally, so later
            // work on this thread sees the old culture.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                using (CustomField field = new CustomField())
                {
                    // No editor yet, so there is nothing to set.
                    field.Value = "x";
                    // Switching to DateTime builds a date picker, and switching on to String must
                    // discard it and build a text box in its place.
                    field.FieldType = CustomFieldWrapper.FieldType.DateTime;
                    field.FieldType = CustomFieldWrapper.FieldType.String;
                    // The expected value is a date in en-GB form, not the "x" set before any
                    // editor existed.
                    Assert.Equal("01/01/1971", field.Value);
                    // Exactly one text box and no date picker means the old editor was removed,
                    // not stacked under the new one.
                    Assert.Single(field.Controls.OfType<TextBox>());
                    Assert.Empty(field.Controls.OfType<DateTimePicker>());
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheProjectWindowSendsOnlyTheFieldsTheUserChanged()
        {
            using (ManagerWrapper alice = server.NewUser("alice"))
            using (ManagerWrapper bob = server.NewUser("bob"))
            {
                using (ProjectDefinitionWrapper order = new ProjectDefinitionWrapper("Order"))
                using (ProjectDefinitionWrapper region = new ProjectDefinitionWrapper("Region"))
                {
                    // Numbers follow the order of adding: Paid is _0, Delivery _1 and Customer _2.
                    order.AddCustomField("Paid", CustomFieldWrapper.FieldType.CheckBox, null, 10, 10);
                    order.AddCustomField("Delivery", CustomFieldWrapper.FieldType.DateTime, null, 10, 50);
                    order.AddCustomField("Customer", CustomFieldWrapper.FieldType.String, null, 10, 90);
                    region.AddCustomField("Region", CustomFieldWrapper.FieldType.String, null, 10, 10);
                    alice.SaveProjectDefinitions("alice", new[] { order, region });
                }
                string id;
                using (UserRoleWrapper evaluator = ProjectListTests.Evaluator())
                using (UserRoleWrapper worker = ProjectListTests.Worker())
                {
                    // Alice holds the evaluator role, and she needs both rights to set a field and
                    // then change the type.
                    evaluator.CanUpdateFields = evaluator.CanChangeProjectType = true;
                    using (ProjectWrapper project = alice.CreateProject("Order 1", "", DateTime.Today, "Region", "alice", null, new[] { "alice", "bob" }, new[] { evaluator, worker }))
                    {
                        // Shown in Order's check box, "South" is ticked: left alone, it stays.
                        alice.UpdateField(project, new[] { "_0" }, new[] { "South" });
                        // The stored value under _0 survives the type change, and Order now shows
                        // it as the Paid check box.
                        alice.SetProjectType(project, "Order", "alice");
                        id = project.ID;
                    }
                }
                ViewProjectWindow window = new ViewProjectWindow();
                window.SetProject(null, alice, alice.GetProjectByID(id));
                StartTests.Run(window, () =>
                {
                    CustomFields fields = (CustomFields)StartTests.Find(window, "customFields");
                    // The first two values go back exactly as the window read them, and only the
                    // third changes, so the window must tell edits apart by change, not by
                    // presence.
                    fields.SetFieldValues(new[] { fields.GetFieldValue(0), fields.GetFieldValue(1), "ACME" });
                    window.Close();
                    return true;
                });
                using (ProjectWrapper project = bob.GetProjectByID(id))
                {
                    // Only Customer was sent. _0 keeps "South" rather than a check-box value, and
                    // Delivery, never set, still has no value under _1.
                    Assert.Equal("ACME", project.GetFieldValue("_2"));
                    Assert.Equal("South", project.GetFieldValue("_0"));
                    Assert.Throws<ArgumentException>(() => project.GetFieldValue("_1"));
                }
            }
        }
    }
}
