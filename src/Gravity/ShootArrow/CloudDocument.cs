/*
 * Data shapes for four stored documents: player, inventory, state and version. A CloudDocument
 * carries a version number, a hash and the data string. A CloudPatch carries a diff with its
 * source and target version numbers. The two package classes bundle one object of each kind per
 * document. Their constructors fill all four slots with empty objects, so no slot starts null.
 */
namespace Gravity.ShootArrow
{
    public class CloudDocument
    {
        public int docVersion;
        public string hash;
        public string data;
    }

    public class CloudPatch
    {
        public int sourceDocVersion;
        public int targetDocVersion;
        public string hash;
        public string diff;
    }

    public class CloudDocumentPackage
    {
        public CloudDocument player;
        public CloudDocument inventory;
        public CloudDocument state;
        public CloudDocument version;

        public CloudDocumentPackage()
        {
            player = new CloudDocument();
            inventory = new CloudDocument();
            state = new CloudDocument();
            version = new CloudDocument();
        }
    }

    public class CloudPatchPackage
    {
        public CloudPatch player;
        public CloudPatch inventory;
        public CloudPatch state;
        public CloudPatch version;

        public CloudPatchPackage()
        {
            player = new CloudPatch();
            inventory = new CloudPatch();
            state = new CloudPatch();
            version = new CloudPatch();
        }
    }
}
