/*
 * AverOK checks a result code against zero through Aver.Equals, passing failMessage along.
 */
namespace ZalriLio.SharedSSMS.Util
{
    using ZalriLio.Shared.Utils;

    public static class AverUtils
    {
        [SmartAssembly.Attributes.DoNotPrune]
        public static void AverOK(int result, string failMessage)
        {
            Aver.Equals(0, result, failMessage);
        }
    }
}
