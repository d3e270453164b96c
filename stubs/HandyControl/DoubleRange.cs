// Stand-in for HandyControl (not served here): a range of two doubles.
namespace HandyControl.Data
{
    public struct DoubleRange
    {
        public double Start { get; set; }
        public double End { get; set; }
    }
}
