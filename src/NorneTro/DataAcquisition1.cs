/*
 * Declares an empty class whose only member is a parameterless constructor; it holds no state.
 */
namespace NorneTro
{
    using System.Management;
    using FTD2XX_NET;
    using System.Windows.Forms;


    class DataAcquisition1
    {
        public DataAcquisition1()
        {
        }
    }
}
