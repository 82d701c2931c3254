using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// The model of an object: "model" is the path of its prefab; a raceable model also names one
    /// per race under "h", "b" and "c".
    /// </summary>
    public class MmoModelComponent : MmoBaseComponent
    {
        private readonly string[] mRaceModels = new string[(int)Race.Max];

        public string model { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.MODEL; }
        }

        public override void ParseInfo(Hashtable info)
        {
            model = info.GetValue<string>("model", model);
            mRaceModels[(int)Race.Humans] = info.GetValue<string>("h", mRaceModels[(int)Race.Humans]);
            mRaceModels[(int)Race.Borguzands] = info.GetValue<string>("b", mRaceModels[(int)Race.Borguzands]);
            mRaceModels[(int)Race.Criptizoids] = info.GetValue<string>("c", mRaceModels[(int)Race.Criptizoids]);
        }

        /// <summary>The model the component names for the race, else its model.</summary>
        public string Model(Race race)
        {
            return race < Race.Max && mRaceModels[(int)race] != null ? mRaceModels[(int)race] : model;
        }
    }
}
