/*
 * An empty class; any behavior it has comes from deriving from Singleton.
 */
using Game.Space;

public class FacebookIntegration : Singleton<FacebookIntegration> {

}
