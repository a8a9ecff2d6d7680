using Simulation.SinglePlayer.AlignmentRectifier;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal class AIBotSpawner : MechInputManager
{
    private IEntityFactory entityFactory;

    [Inject]
    public IEntityFactory EntityFactory
    {
        get { return entityFactory; }
        private set { entityFactory = value; }
    }

    protected override void OnPlayerAdded(EntityDiedEvent a)
    {
        if (a.IsAIBot)
        {
            var id = a.Context.EntityId;
            var botNameComponent = new AIBotNameComponent(a.BotName);
            var botFacade = new AIBotController(a.Context.Root, InputSettings, a.Context.Root.GetComponentInChildren<AIInputWrapper>(), LegConstants.Default, InputDeviceSource);
            botFacade.SetId(id);
            inputHandlers[id] = botFacade;

            var arg = new ComponentBundle(new object[] {botFacade, botNameComponent});
            EntityFactory.BuildEntity(id, arg);
        }
        else
            base.OnPlayerAdded(a);
    }
}
