/*
 * Holds one status constant, 20001, above every value in the ERROR_CODE and SCANDALLPRO_ERROR_CODE
 * tables.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    public class STORAGE_ERROR_CODE
    {
        //@\I[W
        public const int ERROR_STORAGE_RUN_IN_WRONG_STATION = 20001;
    }
}
