/*
 * Declares an empty public class whose constructor does nothing.
 */
using MiddleManagerDll;
namespace MiddleManagerWrapper {
    public  class Test  {
        public Test() {
        }

    }
}
