/*
 * Builds the in-app purchase window. Setup wires three tab toggles that show or hide their own tab
 * objects, and a close button that destroys this panel. It also starts a web request for the
 * user's Nebula credits. The coroutine posts the game reference id to the credits URL and writes
 * the result, or "?" on any failure, into the credits text.
 */
using System.Collections;
using Nebula;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    
    public class InapView : BaseView
    {
        [SerializeField] private Text m_NebulaCreditsCount = null;
        [SerializeField] private GameObject m_RealTab = null;
        [SerializeField] private GameObject m_ConsumableTab = null;
        [SerializeField] private GameObject m_PetTab = null;
        [SerializeField] private Toggle m_RealTabToggle = null;
        [SerializeField] private Toggle m_ConsumableTabToggle = null;
        [SerializeField] private Toggle m_PetTabToggle = null;
        [SerializeField] private Button m_CloseButton = null;

        /// <summary>
        /// Each toggle controls only its own tab, so the tabs are exclusive only if the toggles
        /// share a group.
        /// </summary>
        public override void Setup(object objData)
        {
            base.Setup(objData);
            
            m_RealTabToggle.SetSingleListener(isOn =>
            {
                if (isOn) m_RealTab.ActivateSelf();
                else m_RealTab.DeactivateSelf();
            });
            
            m_ConsumableTabToggle.SetSingleListener(isOn =>
            {
                if (isOn) m_ConsumableTab.ActivateSelf();
                else m_ConsumableTab.DeactivateSelf();
            });
            
            m_PetTabToggle.SetSingleListener(isOn =>
            {
                if (isOn) m_PetTab.ActivateSelf();
                else m_PetTab.DeactivateSelf();
            });

            m_CloseButton.SetSingleListener(() =>
            {
                NebulaApplication.instance.ui.Destroy(CanvasPanelType.InapView);
            });

            // The coroutine runs up to its first yield at once and the text is cleared right
            // after, so the field stays blank until the response arrives.
            StartCoroutine(RequestUserNebulaCredits());
            m_NebulaCreditsCount.text = string.Empty;
           
        }
        
        private IEnumerator RequestUserNebulaCredits()
        {
            WWWForm form = new WWWForm();
            form.AddField("game_ref", NebulaApplication.instance.loginGame.GameRefId);

            // Supplying a form makes WWW send a POST request with the game_ref field.
            WWW request = new WWW(NebulaApplication.instance.webLinks.getNebulaCreditsUrl, form);

            yield return request;

            while (!request.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            // Three cases end in "?": a transport error, a trimmed body containing "error", or a
            // body that is not an integer. Example: a body of " 250\n" trims to "250" and is shown
            // as 250.
            if (request.error != null)
            {
                Debug.Log(string.Format("RequestUserNebulaCredits error: {0}", request.error).Color("red"));
                m_NebulaCreditsCount.text = "?";
            }
            else
            {
                if (request.text.Trim().Contains("error"))
                {
                    m_NebulaCreditsCount.text = "?";
                }
                else
                {
                    int creditsVal = 0;

                    if (int.TryParse(request.text.Trim(), out creditsVal))
                        m_NebulaCreditsCount.text = creditsVal.ToString();
                    else
                        m_NebulaCreditsCount.text = "?";
                }

              
                // The raw trimmed body is logged on every response without a transport error,
                // including the ones shown as "?".
                Debug.Log(request.text.Trim().Color("green"));
            }
        }
    }
}
