/*
 * Shows the success and completion effects by activating their objects; only the completion effect
 * has a hide call.
 */
using UnityEngine;

public class ParticleManager : Singleton<ParticleManager>
{

    public GameObject successEffect;
    public GameObject completeEffect;

    //강화 성공
    public void ShowSuccessEffect()
    {
        successEffect.SetActive(true);
    }

    //강화 완료
    public void ShowCompleteEffect()
    {
        completeEffect.SetActive(true);
    }

    public void HideCompleteEffect()
    {
        completeEffect.SetActive(false);
    }
}
