// Stand-in for HIMSA's Noah module API: patients, sessions and actions as the in-process host
// keeps them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Himsa.Noah.Modules
{
    public class Patient
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// 0 unknown, 1 female, 2 male.
        /// </summary>
        public int Gender { get; set; }

        public string SSNumber { get; set; }

        public Sessions Sessions { get; } = new Sessions();
    }

    public class Sessions : List<Session>
    {
    }

    public class Session
    {
        public DateTime CreateDate { get; set; }

        public Actions Actions { get; } = new Actions();
    }

    /// <summary>
    /// The actions of one session. Added actions get a host-wide id, the adding module's id and
    /// a creation time when none is set.
    /// </summary>
    public class Actions : IEnumerable<Action>
    {
        private readonly List<Action> _actions = new List<Action>();

        public void Add(Action action)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            action.ValidateData();
            action.Id = NoahHost.NextActionId();
            action.ModuleId = NoahHost.WritingModuleId;
            if (action.CreateDate == default)
            {
                action.CreateDate = DateTime.Now;
            }

            _actions.Add(action);
        }

        /// <summary>
        /// Removes the action with that id; false when there is none.
        /// </summary>
        public bool Remove(int actionId) => _actions.RemoveAll(a => a.Id == actionId) > 0;

        public IEnumerator<Action> GetEnumerator() => _actions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Kind of data an action holds: a data type code, and the standard format of its public data
    /// (0 for none).
    /// </summary>
    public class DataType
    {
        public int Code { get; set; }

        public int Format { get; set; }

        public int FormatExt { get; set; }
    }

    /// <summary>
    /// One stored measurement: public data in a standard format that other modules read, and
    /// private data only its module reads.
    /// </summary>
    public class Action
    {
        private byte[] _publicData;
        private byte[] _privateData;

        public int Id { get; set; }

        public int ModuleId { get; set; }

        public short DeviceType { get; set; }

        public string Description { get; set; }

        public string UserInitials { get; set; }

        public DataType DataType { get; set; }

        public DateTime ActionGroup { get; set; }

        public DateTime CreateDate { get; set; }

        public void SetPublicData(byte[] data) => _publicData = data;

        public void SetPrivateData(byte[] data) => _privateData = data;

        public byte[] GetPrivateData() => _privateData;

        /// <summary>
        /// Throws when the action has no data type, when a standard format is given without
        /// public data in XML, or when it holds no data at all.
        /// </summary>
        public void ValidateData()
        {
            if (DataType == null)
            {
                throw new InvalidOperationException("The action has no data type.");
            }

            if (DataType.Format != 0)
            {
                if (_publicData == null || _publicData.Length == 0)
                {
                    throw new InvalidOperationException($"Data of format {DataType.Format} needs public data.");
                }

                using (var reader = XmlReader.Create(new MemoryStream(_publicData)))
                {
                    while (reader.Read())
                    {
                    }
                }
            }
            else if (_privateData == null || _privateData.Length == 0)
            {
                throw new InvalidOperationException("The action holds no data.");
            }
        }
    }
}
