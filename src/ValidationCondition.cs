/*
 * Base condition whose Verify returns true for any input unless overridden.
 */
namespace WebHistorian
{
   public abstract class ValidationConditionBase
   {
      public  virtual bool Verify (string paramName, string paramValue)
      {
         return true;
      }
   }
}
