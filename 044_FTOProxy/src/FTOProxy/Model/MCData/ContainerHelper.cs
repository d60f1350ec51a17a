/*
 * Simple pair of a numeric ID and a display title, both settable after construction.
 */
namespace FTOProxy.Model.MCData
{
    public class ContainerHelper
    {
        public int ID { get; set; }

        public string TitleName { get; set; }

        public ContainerHelper(int id, string titleName)
        {
            ID = id;
            TitleName = titleName;
        }
    }
}
