/*
 * Defines a fixed set of Guid values as static fields, each named after a user right, for callers
 * to compare against Guid values obtained elsewhere. The class has no logic beyond creating these
 * values once, when it is first used.
 */
using System;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement
{
    public static class FirmwareUserPermissions
    {
        /// <summary>
        /// Each string is parsed once, during type initialization, and the resulting value is then
        /// shared by all readers.
        /// </summary>
        public static Guid GUID_USER_RIGHT_EDIT_PAT = new Guid("b096ce4b-f0ef-425d-bfd8-2d3dd28e7881");
        /// <summary>
        /// Guid parsing ignores letter case, so this upper-case string gives the same value as its
        /// lower-case form, and equality checks do not depend on how the text was written.
        /// </summary>
        public static Guid GUID_USER_RIGHT_EDIT_EMPTYPAT = new Guid("BF2AB4D5-14B8-38C7-0CBE-2E218AA5D9FB");
        public static Guid GUID_USER_RIGHT_ADD_PAT = new Guid("823e52e4-dace-38be-afaa-ca22d87cd984");
        public static Guid GUID_USER_RIGHT_DELETE_PAT = new Guid("70408fad-0a8f-4373-a66d-be4c16e2ccaa");
        public static Guid GUID_USER_RIGHT_QUICKTEST = new Guid("f19e159c-a77c-4d8b-805b-f8a8089ff5d4");
        public static Guid GUID_USER_RIGHT_ALL_TESTS = new Guid("b3ee7aad-5707-4645-a55f-ef16ce28dec1");
        public static Guid GUID_USER_RIGHT_EDIT_PRESETS = new Guid("9d504a7f-0fa9-388d-a53f-cbad0b60fe9c");
        public static Guid GUID_USER_RIGHT_EDIT_SETTINGS = new Guid("bfff8699-aa19-39bf-a365-8a968f6f3df1");
        public static Guid GUID_USER_RIGHT_MODEM_TRANSFER = new Guid("6c18eb6f-a11a-3e83-8e47-4a20ad635112");
        public static Guid GUID_USER_RIGHT_EDIT_PATIENT_STATUS = new Guid("69951040-c97f-35f4-b1ec-251f27149227");
        public static Guid GUID_USER_RIGHT_DIAGNOSIS = new Guid("e9c4aab2-e7d5-3079-7eaa-ad16d26fe406");
        public static Guid GUID_USER_RIGHT_DELETE_TEST = new Guid("481a6c4b-1e0b-453b-18a6-08092dd31046");
        public static Guid GUID_USER_RIGHT_CHANGE_PW = new Guid("8e980934-0a97-5437-acac-3dac2bf434a9");
        public static Guid GUID_USER_RIGHT_SCREENING_WORKFLOW = new Guid("bbf7de5e-ac00-8832-3280-94fed7e7ed4e");
        public static Guid GUID_USER_RIGHT_VIEW_PAT = new Guid("c1ff07bd-959a-b930-848a-88970c781fcb");
        public static Guid GUID_USER_RIGHT_TODO_LIST = new Guid("6ec605c7-3c11-9f37-daba-43c45eed67b3");
        public static Guid GUID_USER_RIGHT_SPEED_SCREEN = new Guid("8fc88700-5194-8f35-7db3-95afaa2fff0e");
        public static Guid GUID_USER_RIGHT_SELECT_PROTOCOL = new Guid("7774C2B1-48DD-3687-8FAF-71FB3C434321");
        public static Guid GUID_USER_RIGHT_PRINT = new Guid("0ad29b6c-38ca-3ee0-2396-1e0a3a0e3432");
        /// <summary>
        /// Internal and named differently from the others, so it is reachable only from code within
        /// this assembly.
        /// </summary>
        internal static Guid ExecuteBasicTests = new Guid("8052e279-37bc-4677-b44c-d9337775fd4e");
        public static Guid GUID_USER_RIGHT_CAMERA_PHOTO = new Guid("d1bc7bc8-835b-39d1-70a2-2d7a71b78655");
        public static Guid GUID_USER_RIGHT_CAMERA_SCAN = new Guid("2e990e14-aabe-3df8-1fa9-9b05dbdde490");
        /// <summary>
        /// Guid equality compares values, so a Guid parsed elsewhere from the same text matches
        /// this field in equality checks and as a dictionary key.
        /// </summary>
        public static Guid GUID_USER_RIGHT_SIMPLIFIED_VIEW = new Guid("1c929520-8f36-39e1-b0af-19fc70dcda30");
    }
}
