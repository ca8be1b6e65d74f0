namespace WebHistorian
{
   public abstract class ValidationCondition
   {
      public  virtual bool Verify (string paramName, string paramValue)
      {
         return true;
      }
   }
}
