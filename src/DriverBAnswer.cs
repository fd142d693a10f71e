/*
 * A public value type holding four strings and one bool, with no methods.
 */
namespace LorvaTia
{
    public struct DriverBAnswer
    {
        public string Request;
        public bool Exented;
        public string RequestFileName;
        public string AnswerFileName;
        public string InvoiceFileName; 
    }
}
