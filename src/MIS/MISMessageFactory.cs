/*
 * Maps a message type to its implementation. UserCheck and Debug get their own classes, and every
 * other value, including User, produces a MISMessageUser.
 */
namespace CALBEREL.Atlas.User.MIS {
   public class MISMessageFactory {
      public static IMISMessage Create(MISMessageType a_type) {
         IMISMessage ret = null;
         switch (a_type) {
            case MISMessageType.UserCheck:
               ret = new MISMessageUserCheck();
               break;
            case MISMessageType.Debug:
               ret = new MISMessageUserDebug();
               break;
            default:
               ret = new MISMessageUser();
                  break;
         }

         return ret;
      }
   }
}
