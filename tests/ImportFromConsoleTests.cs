/*
 * Tests Operations.ImportFromConsole, which merges a NameValueCollection of contact names and call
 * IDs into a codeplug document and reports added, deleted and updated counts through an out
 * message. The shared Contacts fixture holds two contacts, each with one customized ASTRO 25 ID,
 * plus a unified call list whose items refer to them by record key. The second call-list item has
 * its own key, "bobItem", so hot-list records can refer to it. Each test loads its own document,
 * so one import never affects another test. The last test checks document rules the import relies
 * on: references clear when their target is deleted, and unknown fields are rejected.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Xunit;
using static ASTRO.ConfigurationEditor.SpecialOperations.Tests.Codeplugs;

namespace ASTRO.ConfigurationEditor.SpecialOperations.Tests
{
    public class ImportFromConsoleTests
    {
        /// <summary>
        /// Builds one ASTRO 25 ID in customized mode with WACN 7 and home system 5. These are the
        /// values the import arguments also carry, so existing and imported IDs look alike.
        /// </summary>
        private static string CustomizedCallID(string id)
        {
            return Rec(null, F("UclAstro25Trk_SystemAlias_A00010", "ID_CUSTOMIZED"), F("UclAstro25Trk_IndividualID_A00013", id),
                F("UclAstro25Trk_CustomizedWACNID_A00015", 7), F("UclAstro25Trk_CustomizedHomeSystemID_A00016", 5));
        }

        /// <summary>
        /// Record keys "alice" and "bob" differ from the aliases "Alice" and "Bob". The call-list
        /// fields hold the keys, and the tests read them back as keys or UUIDs.
        /// </summary>
        private static readonly string Contacts =
            Set("Contact",
                Rec("alice", F("UclGen_ContactAlias_A00009", "Alice"), Set("ASTRO25TrunkingIDList", CustomizedCallID("100"))),
                Rec("bob", F("UclGen_ContactAlias_A00009", "Bob"), Set("ASTRO25TrunkingIDList", CustomizedCallID("200"))))
            + Set("UnifiedCallList", Rec(null, Set("UnifiedCallListItem", Rec(null, F("UclContactAlias_A00001", "alice")), Rec("bobItem", F("UclContactAlias_A00001", "bob")))));

        /// <summary>
        /// Returns the individual ID of each entry in the contact's ASTRO 25 ID list, in stored
        /// order, or an empty array if the list is empty.
        /// </summary>
        private static string[] CallIDs(IRecord contact)
        {
            return contact.GetRecSetFromSelf("ASTRO25TrunkingIDList").Select(r => Value(r, "UclAstro25Trk_IndividualID_A00013")).ToArray();
        }

        [Fact]
        public void ImportAddsUpdatesAndDeletesContacts()
        {
            IBLDocument doc = Load(Contacts);
            // Alice appears twice, so she receives both 100 and 101. Carol is new, and Bob is
            // absent. With the fourth argument true, contacts missing from the collection are
            // deleted, giving one added, one deleted and one updated.
            NameValueCollection collection = new NameValueCollection() { { "Alice", "100" }, { "Alice", "101" }, { "Carol", "300" } };

            Operations.ImportFromConsole(doc, ProductFamily.ASTROAPX, collection, true, "5", "7", true, false, "<Customized>", "7", "5", out string message);

            Assert.Equal("1 contact(s) added.\n1 contact(s) deleted.\n1 contact(s) updated.", message);
            IRecSet contacts = doc.Root.GetRecSetOfTopLevel("Contact");
            Assert.Equal(new[] { "Alice", "Carol" }, contacts.Select(c => Value(c, "UclGen_ContactAlias_A00009")));
            Assert.Equal(new[] { "100", "101" }, CallIDs(contacts[0]));
            Assert.Equal(new[] { "300" }, CallIDs(contacts[1]));
            // Carol's new ID is created in customized mode, with the home system taken from the
            // "5" argument.
            IRecord carolID = contacts[1].GetRecSetFromSelf("ASTRO25TrunkingIDList")[0];
            Assert.Equal("ID_CUSTOMIZED", Value(carolID, "UclAstro25Trk_SystemAlias_A00010"));
            Assert.Equal("5", Value(carolID, "UclAstro25Trk_CustomizedHomeSystemID_A00016"));
            IRecSet items = doc.Root.GetRecSetOfTopLevel("UnifiedCallList")[0].GetRecSetFromSelf("UnifiedCallListItem");
            // The first item still holds the key "alice". The item that referred to the deleted
            // Bob now reads as Carol's UUID.
            Assert.Equal(new[] { "alice", contacts[1].UUID }, items.Select(i => Value(i, "UclContactAlias_A00001")));
        }

        [Fact]
        public void PruningPassesUnassignedHotListItems()
        {
            // Adds a hot list with one empty item and one item that refers to the call-list item
            // keyed "bobItem".
            IBLDocument doc = Load(Contacts + Set("ASTRO25TrunkingHotList", Rec(null, Set("ASTRO25TrunkingHotItem", Rec(null), Rec(null, F("UclAstro25TrkHotList_ContactAlias_A00037", "bobItem"))))));

            Operations.ImportFromConsole(doc, ProductFamily.ASTROAPX, new NameValueCollection() { { "Alice", "100" } }, true, "5", "7", true, false, "<Customized>", "7", "5", out string message);

            Assert.Equal("0 contact(s) added.\n1 contact(s) deleted.\n0 contact(s) updated.", message);
            Assert.Equal("Alice", Value(doc.Root.GetRecSetOfTopLevel("Contact").Single(), "UclGen_ContactAlias_A00009"));
            // Of the two hot items, only one remains after Bob is deleted, and its contact field
            // reads ID_UNASSIGNED.
            Assert.Equal(new[] { "ID_UNASSIGNED" }, doc.Root.GetRecSetOfTopLevel("ASTRO25TrunkingHotList")[0].GetRecSetFromSelf("ASTRO25TrunkingHotItem").Select(i => Value(i, "UclAstro25TrkHotList_ContactAlias_A00037")));
        }

        [Fact]
        public void ImportKeepsOtherContactsAndTrimsCallIDsToTheFreeSlots()
        {
            IBLDocument doc = Load(Contacts);
            NameValueCollection collection = new NameValueCollection() { { "Alice", "100" } };
            // Dave gets twelve IDs, 400 through 411, which is more than the list takes here.
            for (int i = 0; i < 12; i++)
            {
                collection.Add("Dave", (400 + i).ToString());
            }

            // With the fourth argument false, Bob is kept and the message reports zero deletions.
            Operations.ImportFromConsole(doc, ProductFamily.ASTROAPX, collection, false, "5", "7", true, false, "<Customized>", "7", "5", out string message);

            Assert.Equal("1 contact(s) added.\n0 contact(s) deleted.\n0 contact(s) updated.", message);
            IRecSet contacts = doc.Root.GetRecSetOfTopLevel("Contact");
            Assert.Equal(new[] { "Alice", "Bob", "Dave" }, contacts.Select(c => Value(c, "UclGen_ContactAlias_A00009")));
            // Only 400 through 409 survive: the first ten in collection order, with the rest
            // dropped.
            Assert.Equal(Enumerable.Range(400, 10).Select(i => i.ToString()), CallIDs(contacts[2]));
        }

        [Fact]
        public void TypeIIImportPointsNewCallIDsAtTheNamedSystem()
        {
            IBLDocument doc = Load(Set("CommonTypeIITrunkingSystem", Rec("sys", F("TrkSysGeneralKeyofTrunkingSystem_A12658", "North"))));

            // Here the seventh argument is false and the eighth is true, with "North" naming the
            // system. The new ID goes into the Type II list instead of the ASTRO 25 list.
            Operations.ImportFromConsole(doc, ProductFamily.ASTROAPX, new NameValueCollection() { { "Eve", "77" } }, false, "1", "1", false, true, "North", "1", "1", out string message);

            IRecord eveID = doc.Root.GetRecSetOfTopLevel("Contact").Last().GetRecSetFromSelf("TypeIITrunkingIDList").Single();
            Assert.Equal("77", Value(eveID, "UclT2Trk_IndividualID_A00019"));
            // The system alias is a reference field, and it resolves to the record whose key field
            // is "North".
            Assert.Equal("North", Value(((IRefField)eveID.GetField("UclT2Trk_SystemAlias_A00017")).SelRecord, "TrkSysGeneralKeyofTrunkingSystem_A12658"));
        }

        [Fact]
        public void ACallIDThatIsNotANumberAddsNoCallID()
        {
            IBLDocument doc = Load(Set("ASTRO25TrunkingSystem", Rec("metro", F("TrkSysGeneralKeyofTrunkingSystem_A12658", "Metro"))));
            // "12X" is not a number. Zed is still added as a contact but gets no ID, while Yan
            // gets 501.
            NameValueCollection collection = new NameValueCollection() { { "Zed", "12X" }, { "Yan", "501" } };

            Operations.ImportFromConsole(doc, ProductFamily.ASTROAPX, collection, false, "291", "48879", true, false, "Metro", "48879", "291", out string message);

            IRecSet contacts = doc.Root.GetRecSetOfTopLevel("Contact");
            // A contact with an empty alias comes first, ahead of the two imported ones.
            Assert.Equal(new[] { "", "Zed", "Yan" }, contacts.Select(c => Value(c, "UclGen_ContactAlias_A00009")));
            Assert.Empty(CallIDs(contacts[1]));
            Assert.Equal(new[] { "501" }, CallIDs(contacts[2]));
        }

        [Fact]
        public void DocumentRules()
        {
            IBLDocument doc = Load(Contacts);
            // Appending a record with a child set to the DVRSWide set throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => doc.Root.GetRecSetOfTopLevel("DVRSWide").AppendRecordWiChildSet());

            IRecSet items = doc.Root.GetRecSetOfTopLevel("UnifiedCallList")[0].GetRecSetFromSelf("UnifiedCallListItem");
            IRefField bobRef = (IRefField)items[1].GetField("UclContactAlias_A00001");
            IRecSet contacts = doc.Root.GetRecSetOfTopLevel("Contact");
            // The lookup returns the very field object held by the call-list item, not a copy of
            // it.
            Assert.Same(items[1].GetField("UclContactAlias_A00001"), contacts[1].ListAllReferFieldsInSet("UnifiedCallListItem").Single());
            contacts.DelRecord(contacts[1]);
            // Deleting the referenced contact clears SelRecord, but the field still reports the
            // set type it refers to.
            Assert.Null(bobRef.SelRecord);
            Assert.Equal("Contact", bobRef.CurReferSetType);

            // Loading a record with an unknown field fails with an XmlException that names the
            // field.
            XmlException error = Assert.Throws<XmlException>(() => Load(Set("Contact", Rec(null, F("NoSuchField_A1", "x")))));
            Assert.Contains("NoSuchField_A1", error.Message);
        }
    }
}
