/*
 * Describes the transducers as five separate settable arrays, one per attribute; the interface
 * itself does not tie their lengths or their order to one another.
 */
using System;

namespace QuareVel.JALROVEX.Model.TransducerInformation
{
    public interface ITransducerInformation
    {
        Int64[] TransducerSerialNumberList
        {
            get;
            set;
        }
        Int32[] TransducerTypeList
        {
            get;
            set;
        }
        DateTime[] TransducerNextServiceDateList
        {
            get;
            set;
        }
        Int32[] TransducerTestCounterList
        {
            get;
            set;
        }

        DateTime[] TransducerLastServiceDateList
        {
            get;
            set;
        }
    }
}
