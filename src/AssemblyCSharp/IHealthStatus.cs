/*
 * Read-only health contract: maximum and current health, a level, and flags for alive,
 * invulnerable and able to regenerate.
 */
using Svelto.ES.Legacy;
internal interface IHealthStatus
{
    int GetMaxHealth();
    
    int GetCurrentHealth();
    
    int GetLevel();

    bool IsAlive();	
	
	bool IsInvulnerable();
	
	bool CanRegenerate();
}
