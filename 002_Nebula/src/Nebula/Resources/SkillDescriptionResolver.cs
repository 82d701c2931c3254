/*
 * Looks up skill description text through a string sub-cache layered over the shared string cache.
 * The key is a one-letter race prefix followed by the skill id as eight uppercase hex digits.
 */
namespace Nebula.Resources
{
    public class SkillDescriptionResolver
    {
        private readonly StringSubCache<string> subCache;

        private IStringCache m_StringCache;

        public SkillDescriptionResolver(IStringCache stringCache)
        {
			m_StringCache = stringCache;
			subCache = new StringSubCache<string>(m_StringCache);
        }

        public void Clear()
        {
			subCache.Clear();
        }

        public string Resolve(Common.Race race, Nebula.Client.Res.ResSkillData data)
        {
            string raceName = string.Empty;
            // For example, human with id 255 gives "H000000FF". A race outside these three cases
            // leaves the prefix empty, so the key is just the eight hex digits.
            switch (race)
            {
                case Common.Race.human:
                    raceName = "H";
                    break;
                case Common.Race.boesemann:
                    raceName = "B";
                    break;
                case Common.Race.borguzand:
                    raceName = "C";
                    break;
            }
			// The same built text is passed as both arguments to String.
			return subCache.String( raceName + data.id.ToString("X8").ToUpper(), raceName + data.id.ToString("X8").ToUpper() );
        }
    }
}
