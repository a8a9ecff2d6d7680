/*
 * Collects health, ammo, stats, input, audio, ownership, layout and several interface-typed parts
 * as public fields on a NodeWithID-derived node.
 */
using Svelto.ECS;

class WeaponNode: NodeWithID
{
    public HealthComponent Health;
    public AmmoPart Ammo;
    public StatsPart Stats;
    public InputPart Input;
    public AudioPart Audio;
    public IMovementState Effects;
    public IStatsModifiers Animation;
    public AnimationPart Physics;
    public PhysicsPart Collider;
    public OwnerPart Owner;
    public IBoolStateSource Targeting;
    public IToggleable Damage;
    public LayoutPart Layout;
    public IMessageDispatchers Pool;
}
