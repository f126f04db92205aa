/*
 * Plain holder for one trend sample: a timestamp, a numeric value and a sample state, with a copy
 * constructor that copies all three fields.
 */
using System;
using MelveLor.Trend;


namespace MelveLor.Internals.Trend
{
    internal class DataSample
    {
        internal System.DateTime dTimeStamp;
        internal double dblValue;
        internal SampleStates State;

        internal DataSample() { }

        internal DataSample(DataSample CloneSample)
        {
            dTimeStamp = CloneSample.dTimeStamp;
            dblValue = CloneSample.dblValue;
            State = CloneSample.State;
        }
    }

}
