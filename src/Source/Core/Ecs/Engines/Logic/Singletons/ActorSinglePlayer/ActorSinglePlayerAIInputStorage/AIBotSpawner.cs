/*
 * Sends added AI bots through their own setup, giving each an AIBotController as its input handler
 * plus an ECS entity, and hands every other player to the base handling.
 */
using Simulation.SinglePlayer.AlignmentRectifier;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal class AIBotSpawner : MechInputManager
{
    private IEntityFactory entityFactory;

    /// <summary>
    /// Filled by the IoC container through the private setter, and needed before any bot is added.
    /// </summary>
    [Inject]
    public IEntityFactory EntityFactory
    {
        get { return entityFactory; }
        private set { entityFactory = value; }
    }

    protected override void OnPlayerAdded(EntityDiedEvent spawned)
    {
        if (spawned.IsAIBot)
        {
            var id = spawned.Context.EntityId;
            var botNameComponent = new AIBotNameComponent(spawned.BotName);
            // The controller is built from the machine's root object and the AIInputWrapper found
            // among that root's children.
            var botController = new AIBotController(spawned.Context.Root, InputSettings, spawned.Context.Root.GetComponentInChildren<AIInputWrapper>(), LegConstants.Default, InputDeviceSource);
            botController.SetId(id);
            inputHandlers[id] = botController;

            // The entity reuses the same id, bundling the controller and the name component.
            EntityFactory.BuildEntity(id, new ComponentBundle(new object[] {botController, botNameComponent}));
        }
        else
            base.OnPlayerAdded(spawned);
    }
}
