// Stand-in for the app store's billing service. There is no store here, so every purchase answers
// unpaid; only a test's own call to AnswerPaidForTest makes it pay.
namespace UnityEngine.Purchasing
{
    public static class Billing
    {
        static bool paid;

        public static void AnswerPaidForTest(bool answer) { paid = answer; }

        public static bool Purchase(string productId)
        {
            Debug.Log("Billing: " + productId + (paid ? " paid" : " unpaid"));
            return paid;
        }
    }
}
