/*
 * Custom validation check that rejects odd integers and names the validated member in the error; 3
 * and -3 fail, 4 passes.
 */
using System.ComponentModel.DataAnnotations;


namespace SilverlightApplication6.Web
{
    public class MyValidator
    {

        public static ValidationResult IsEven(int unit,ValidationContext validationContext)
        {
            if (unit % 2 != 0)
                return new ValidationResult("Must be even", new[] { validationContext.MemberName });
            else
                return ValidationResult.Success;

        }
    }
}
