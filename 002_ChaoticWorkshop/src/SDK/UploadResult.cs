/*
 * Holds a success flag and an info message, both set through the constructor.
 */
namespace ChaoticWorkshop.SDK
{
    public class UploadResult
    {
        public bool Sucessfull;
        public string Info = "";

        public UploadResult(bool Sucessfull, string Info)
        {
            this.Sucessfull = Sucessfull;
            this.Info = Info;
        }
    }
}
