/*
 * Parses patient screening records read from an Algo3I device's flash memory. GetAll walks a byte
 * array in fixed-size records, checks each record's CRC and passes every valid payload to GetOne.
 * GetOne overlays the bytes onto a packed native struct and converts its fields into a
 * PatientStruct. It also decodes the screening method into level, ear and order, maps raw result
 * codes, and derives patient, test and comment ids from MD5 hashes of chosen fields, so identical
 * records produce identical ids.
 */
using System;
using System.Collections.Generic;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Hashing.Md5.Contracts.Services;
using System.Runtime.InteropServices;
using QuareVel.Algo3i.Extensions;

#nullable enable
namespace QuareVel.Algo3i.Services
{
    internal class Algo3IPatientStructFlashDataReaderService : IAlgo3IFlashDataReaderService<PatientStruct>
    {
        private readonly IProvideMd5HashComputationService _md5HashService;

        public Algo3IPatientStructFlashDataReaderService(IProvideMd5HashComputationService md5HashService)
        {
            _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
        }

        public IEnumerable<PatientStruct> GetAll(byte[] rawBytes)
        {
            // using byte arrays
            int payloadSize = Algo3IConstants.DeviceDataRecordSize;
            // Each record is this many bytes, with the CRC in its last two bytes. The payload that
            // is checked and parsed starts after the first two bytes.
            int recordSize = Algo3IConstants.DeviceRawDataRecordSize;
            int offSet = 2;
            var patientStructs = new List<PatientStruct>();
            int x = 0;
            // One buffer is reused for every record. This works because GetOne copies the bytes it
            // keeps before the next record overwrites them.
            var payloadBuffer = new byte[payloadSize];

            // Only whole records are read. For example, with a record size of 100 and 250 input
            // bytes, records start at 0 and 100 and the last 50 bytes are ignored. An empty array
            // yields no records.
            while (x + recordSize <= rawBytes.Length)
            {
                Buffer.BlockCopy(rawBytes, x + offSet, payloadBuffer, 0, payloadSize);

                // The CRC is read with BitConverter, so it follows the host byte order, which is
                // little-endian on x86 and x64.
                var crcBytes = new byte[2];
                Buffer.BlockCopy(rawBytes, x + recordSize - 2, crcBytes, 0, 2);
                uint checkSum = BitConverter.ToUInt16(crcBytes, 0);

                // A record whose CRC does not match is skipped without notice, so the returned
                // list can be shorter than the number of records in the input.
                var isCrcValid = CrcExtensions.CheckCrc(payloadBuffer, payloadSize, (ushort)checkSum);
                if (isCrcValid)
                {
                    var converted = GetOne(payloadBuffer);

                    patientStructs.Add(converted);
                }

                x += recordSize;
            }

            // no data avaliable
            if (patientStructs.Count == 0)
                return new List<PatientStruct>();

            return patientStructs;
        }

        /// <summary>
        /// rawBytes must hold at least as many bytes as RawPatientStruct takes up, because the
        /// marshaller reads the whole struct from the start of the array.
        /// </summary>
        public PatientStruct GetOne(byte[] rawBytes)
        {
            unsafe
            {
                // The struct is a copy of the bytes, so later changes to rawBytes do not affect
                // it.
                RawPatientStruct myStucture = PatientDataMemCopy(rawBytes);

                PatientStruct patientStruct = new PatientStruct();

                var size = rawBytes.Length;
                // The raw bytes are copied rather than referenced because GetAll passes the same
                // reused buffer for every record.
                patientStruct.RawData = new byte[size];
                Array.Copy(rawBytes, patientStruct.RawData, size);

                patientStruct.RecordLength = myStucture.Record_Length;
                patientStruct.UserSaved = myStucture.User_Saved;
                patientStruct.LimitInputEntry = myStucture.Limit_Input_Entry;
                patientStruct.DeviceId = myStucture.Device_ID;
                patientStruct.SequenceTestNumber = myStucture.Sequence_Test_Number;
                // Each length matches the fixed buffer size declared for that field in
                // RawPatientStruct.
                patientStruct.UserId = ConvertFixedByteToString(myStucture.User_ID, 12);
                patientStruct.MedRecNumber = ConvertFixedByteToString(myStucture.Med_Rec_Number, 12);
                patientStruct.LastName = ConvertFixedByteToString(myStucture.LastName, 24);
                patientStruct.FirstName = ConvertFixedByteToString(myStucture.FirstName, 12);
                patientStruct.Comments = ConvertFixedByteToString(myStucture.Comments, 24);
                patientStruct.CodeVersion = ConvertFixedByteToString(myStucture.Code_Version, 8);

                // seconds since epoch
                if (myStucture.Date_of_Birth == -1)
                {
                    // A stored value of -1 means no birth date is recorded.
                    patientStruct.DateOfBirth = null;
                }
                else
                {
                    // Other values count seconds after 1970-01-01, with DateTimeKind.Unspecified.
                    // For example, 86400 gives 1970-01-02 00:00, and negative values give dates
                    // before 1970.
                    patientStruct.DateOfBirth = new DateTime(1970, 1, 1).AddSeconds(myStucture.Date_of_Birth);
                }

                // The screening time is converted the same way, with no special value for -1.
                patientStruct.DateAndTimeOfScreen = new DateTime(1970, 1, 1).AddSeconds(myStucture.Date_and_Time_of_Screen);

                patientStruct.ScreeningMethod = myStucture.Screening_Method;

                // The method value is split into a level and a remainder. The 40 dB threshold is
                // tested first, so a value meeting both thresholds counts as 40. Below both
                // thresholds the level is null and the remainder is the raw method.
                int remainder = patientStruct.ScreeningMethod;

                if (remainder >= Algo3IConstants.TestMethod40dBThreshold)
                {
                    patientStruct.ScreeningLevel = 40;
                    remainder -= Algo3IConstants.TestMethod40dBThreshold;
                }
                else if (remainder >= Algo3IConstants.TestMethod35dBThreshold)
                {
                    patientStruct.ScreeningLevel = 35;
                    remainder -= Algo3IConstants.TestMethod35dBThreshold;
                }
                else
                {
                    patientStruct.ScreeningLevel = null;
                }

                // The remainder picks ear and order: 1 is left, 2 is right, 3 is both in sequence
                // and 7 is both at once. Any other remainder leaves both null. For example,
                // TestMethod35dBThreshold + 7, if below the 40 dB threshold, gives level 35 with
                // both ears screened at once.
                if (remainder == 1)
                {
                    patientStruct.ScreeningEar = ScreeningEar.Left;
                    patientStruct.ScreeningOrder = ScreeningOrder.Sequential;
                }
                else if (remainder == 2)
                {
                    patientStruct.ScreeningEar = ScreeningEar.Right;
                    patientStruct.ScreeningOrder = ScreeningOrder.Sequential;
                }
                else if (remainder == 3)
                {
                    patientStruct.ScreeningEar = ScreeningEar.Both;
                    patientStruct.ScreeningOrder = ScreeningOrder.Sequential;
                }
                else if (remainder == 7)
                {
                    patientStruct.ScreeningEar = ScreeningEar.Both;
                    patientStruct.ScreeningOrder = ScreeningOrder.Simultaneous;
                }
                else
                {
                    patientStruct.ScreeningEar = null;
                    patientStruct.ScreeningOrder = null;
                }

                patientStruct.ScreeningDuration = myStucture.Screen_Duration;
                patientStruct.PercentAmbient = myStucture.Percent_Ambient;
                patientStruct.PercentMyogenic = myStucture.Percent_Myogenic;

                // The right result is null only for a left-ear screening. Otherwise code 0 is
                // Pass, 1 is Refer and every other value is Incomplete, including when the ear
                // could not be decoded.
                if (patientStruct.ScreeningEar == ScreeningEar.Left)
                {
                    patientStruct.ResultRight = null;
                }
                else
                {
                    if (myStucture.Result_Right == 0)
                        patientStruct.ResultRight = ScreeningResult.Pass;
                    else if (myStucture.Result_Right == 1)
                        patientStruct.ResultRight = ScreeningResult.Refer;
                    else
                        patientStruct.ResultRight = ScreeningResult.Incomplete;
                }

                patientStruct.RightEarAbrResultNSweep = myStucture.RightEar_AbrResult_NSweep;
                patientStruct.RightEarAbrResultLr = myStucture.RightEar_AbrResult_Lr;
                patientStruct.RightEarAbrResultShift = myStucture.RightEar_AbrResult_Shift;
                // The unsigned buffer is read through an int pointer, so raw values of 2^31 or
                // more come out negative.
                patientStruct.RightEarAbrResultBinoRan = ConvertFixedInts((int*)myStucture.RightEar_AbrResult_BinoRan, 100);
                patientStruct.RightEarAbrResultAbrSum = ConvertFixedInts(myStucture.RightEar_AbrResult_AbrSum, 100);
                patientStruct.RightEarAbrResultLrValue = ConvertFixedUShorts(myStucture.RightEar_AbrResult_LRValue, 30);
                patientStruct.RightEarAbrResultLrCount = myStucture.RightEar_AbrResult_LRCount;

                // Mirrors the right ear: the left result is null only for a right-ear screening.
                if (patientStruct.ScreeningEar == ScreeningEar.Right)
                {
                    patientStruct.ResultLeft = null;
                }
                else
                {
                    if (myStucture.Result_Left == 0)
                        patientStruct.ResultLeft = ScreeningResult.Pass;
                    else if (myStucture.Result_Left == 1)
                        patientStruct.ResultLeft = ScreeningResult.Refer;
                    else
                        patientStruct.ResultLeft = ScreeningResult.Incomplete;
                }

                patientStruct.LeftEarAbrResultNSweep = myStucture.LeftEar_AbrResult_NSweep;
                patientStruct.LeftEarAbrResultLr = myStucture.LeftEar_AbrResult_Lr;
                patientStruct.LeftEarAbrResultShift = myStucture.LeftEar_AbrResult_Shift;
                patientStruct.LeftEarAbrResultBinoRan = ConvertFixedInts((int*)myStucture.LeftEar_AbrResult_BinoRan, 100);
                patientStruct.LeftEarAbrResultAbrSum = ConvertFixedInts(myStucture.LeftEar_AbrResult_AbrSum, 100);
                patientStruct.LeftEarAbrResultLrValue = ConvertFixedUShorts(myStucture.LeftEar_AbrResult_LRValue, 30);
                patientStruct.LeftEarAbrResultLrCount = myStucture.LeftEar_AbrResult_LRCount;

                /////////////////////////////////////// 
                // computing uuids
                /////////////////////////////////////// 
                string patientUuidString = $"{patientStruct.DateOfBirth.GetValueOrDefault():O}";
                // The patient key starts with the birth date in round-trip format (0001-01-01 when
                // absent), then adds names, record number and device id, so the same fields on the
                // same device give the same id across downloads.
                patientUuidString += patientStruct.LastName;
                patientUuidString += patientStruct.FirstName;
                patientUuidString += patientStruct.MedRecNumber;
                patientUuidString += patientStruct.DeviceId.ToString();

                // With no name or record number, all records on a device with the same birth date
                // would share one key. The screening details are appended so each such record gets
                // its own patient id.
                if (string.IsNullOrEmpty(patientStruct.LastName) && string.IsNullOrEmpty(patientStruct.FirstName) && string.IsNullOrEmpty(patientStruct.MedRecNumber))
                {
                    patientUuidString =
                        patientUuidString +
                        $"{patientStruct.DateAndTimeOfScreen:O}" +
                        $"{patientStruct.ScreeningDuration}" +
                        $"{patientStruct.ScreeningMethod}" +
                        $"{patientStruct.ScreeningLevel}" +
                        $"{patientStruct.ResultLeft}" +
                        $"{patientStruct.ResultRight}";
                }

                patientStruct.PatientId = _md5HashService.GetMd5HashGuid(patientUuidString);

                // The test key uses only screening fields. A null level or result adds empty text.
                string testUuidString =
                    $"{patientStruct.DateAndTimeOfScreen:O}" +
                    $"{patientStruct.ScreeningDuration}" +
                    $"{patientStruct.ScreeningMethod}" +
                    $"{patientStruct.ScreeningLevel}" +
                    $"{patientStruct.ResultLeft}" +
                    $"{patientStruct.ResultRight}";

                patientStruct.TestId = _md5HashService.GetMd5HashGuid(testUuidString);

                // Combining the comment text with both ids ties the comment id to this patient and
                // test.
                string commentUuidString = patientStruct.Comments + patientStruct.PatientId.ToString() + patientStruct.TestId.ToString();
                patientStruct.CommentId = _md5HashService.GetMd5HashGuid(commentUuidString);

                return patientStruct;
            }
        }

        /// <summary>
        /// The array is pinned so the garbage collector cannot move it while PtrToStructure reads
        /// from its address. The handle is freed even if marshalling throws.
        /// </summary>
        private RawPatientStruct PatientDataMemCopy(byte[] source)
        {
            RawPatientStruct structure;

            GCHandle handle = GCHandle.Alloc(source, GCHandleType.Pinned);
            try
            {
                structure = (RawPatientStruct)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(RawPatientStruct))!;
            }
            finally
            {
                handle.Free();
            }

            return structure;
        }

        /// <summary>
        /// Each byte becomes the char with the same code. NULs become spaces and the result is
        /// trimmed, so a field holding "Smith" followed by NUL padding returns "Smith".
        /// </summary>
        private unsafe string ConvertFixedByteToString(Byte* byteArray, int length)
        {
            char[] chars = new char[length];

            for (int i = 0; i < length; ++i)
            {
                chars[i] = (char)byteArray[i];
            }

            return (new string(chars)).Replace('\0', ' ').Trim();
        }

        private unsafe int[] ConvertFixedInts(int* byteArray, int length)
        {
            int[] ints = new int[length];

            for (int i = 0; i < length; ++i)
            {
                ints[i] = byteArray[i];
            }

            return ints;
        }

        /// <summary>
        /// Widens each ushort to int, so a 30-element buffer becomes a 30-element int array.
        /// </summary>
        private unsafe int[] ConvertFixedUShorts(ushort* values, int length)
        {
            int[] ints = new int[length];

            for (int i = 0; i < length; ++i)
            {
                ints[i] = values[i];
            }

            return ints;
        }

        /// <summary>
        /// Pack = 1 with sequential layout places fields back to back without padding, so the
        /// struct matches the record payload byte for byte. Reordering or resizing a field shifts
        /// every later field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private unsafe struct RawPatientStruct
        {
            public ushort Record_Length;
            public ushort User_Saved;               /* Indicate saved record or not */
            public byte Limit_Input_Entry;          /* Customer have limit of input entry */
            public int Device_ID;
            public int Sequence_Test_Number;

            public fixed byte User_ID[12];
            public fixed byte Med_Rec_Number[12];
            public fixed byte LastName[24];
            public fixed byte FirstName[12];
            public fixed byte Comments[24];
            public fixed byte Others[12];

            public fixed byte Code_Version[8];

            /// <summary>
            /// GetOne treats -1 as no date. Any other value is signed seconds after 1970-01-01.
            /// </summary>
            public int Date_of_Birth;               // time_t
            public int Date_and_Time_of_Screen;

            public int Screening_Method;
            public int Screen_Duration;
            public ushort Percent_Ambient;
            public ushort Percent_Myogenic;
            public ushort Result_Right;

            public int RightEar_AbrResult_NSweep;
            public int RightEar_AbrResult_Lr;
            public short RightEar_AbrResult_Shift;

            public fixed uint RightEar_AbrResult_BinoRan[100];
            public fixed int RightEar_AbrResult_AbrSum[100];

            public fixed ushort RightEar_AbrResult_LRValue[30];
            public ushort RightEar_AbrResult_LRCount;

            public ushort Result_Left;

            public int LeftEar_AbrResult_NSweep;
            public int LeftEar_AbrResult_Lr;
            public short LeftEar_AbrResult_Shift;

            public fixed uint LeftEar_AbrResult_BinoRan[100];
            public fixed int LeftEar_AbrResult_AbrSum[100];

            public fixed ushort LeftEar_AbrResult_LRValue[30];
            public ushort LeftEar_AbrResult_LRCount;
        }
    }
}
