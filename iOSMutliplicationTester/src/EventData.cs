using System;
using System.Collections.Generic;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// Holds the focus enum: what an event is about, so one handler can tell event kinds apart.
    /// </summary>
    public static class EventDataEnum
    {
        public enum focus { none, updateStatus }
    }

    /// <summary>
    /// The payload of every app event. A user's event carries the user's id as index and the name
    /// as stringData.
    /// </summary>
    public class EventData : EventArgs
    {
        protected EventDataEnum.focus focus = EventDataEnum.focus.none;

        public EventData()
        {
        }

        public EventData(User user)
        {
            User = user;
            index = user.userID;
            stringData = user.userName;
        }

        public bool wasHandled { get; set; }
        public int PageNo { get; set; }
        public int intData { get; set; }
        public bool boolData { get; set; }
        public int index { get; set; }
        public string stringData { get; set; }
        public User User { get; set; }
        public Dictionary<string, object> data { get; } = new Dictionary<string, object>();

        public EventDataEnum.focus focusOn()
        {
            return focus;
        }
    }

    /// <summary>
    /// An event that carries one typed value.
    /// </summary>
    public class EventDataObject<T> : EventData
    {
        public EventDataObject(T val, EventDataEnum.focus focus = EventDataEnum.focus.none)
        {
            this.val = val;
            this.focus = focus;
        }

        public T val { get; }
    }

    public static class EventDataFactory
    {
        public static EventData updateTestDataStatus(string status)
        {
            return new EventDataObject<string>(status, EventDataEnum.focus.updateStatus);
        }

        public static EventData errorCountTest(int count)
        {
            return new EventDataObject<int>(count);
        }
    }
}
