/*
 * Builds a player object for each test, wires its scripts to one another by hand, and makes a
 * separate object that holds the sound relay. BuildPlayer first sets the layer, the colliders and
 * the child objects. It then assigns each script's references before that script's Fill call. The
 * order lets later scripts receive earlier ones: the HUD goes into status and pick-up, footsteps
 * and voice go into the controller, and the controller goes into phone and pick-up.
 */
using Borealis;

/// <summary>
/// The player as a level holds it: one object named "Player" on layer 15 carrying the controller,
/// status, phone, inventory, HUD and pick-up scripts, which fetch each other from it.
/// </summary>
public abstract class PlayerRig : Frames
{
    protected GameObject player, model, feet;
    protected ThirdPersonController controller;
    protected PlayerStatus status;
    protected RemoteContoller phone;
    protected Inventory inventory;
    protected PickUpObjects pickUp;
    protected UI ui;
    protected PlayerFootsteps footsteps;
    protected SFXManager sfx;

    protected void BuildPlayer()
    {
        player = Make("Player");
        player.layer = 15;
        player.AddComponent<Collider>();
        model = Make("PlayerModel", player);
        feet = Make("Footstep", player);
        feet.AddComponent<AudioSource>();
        // The feet child carries its own trigger collider at half scale, separate from the
        // player's non-trigger collider.
        feet.AddComponent<Collider>().isTrigger = true;
        feet.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        sfx = Make("SFX").AddComponent<SFXManager>();
        sfx.sfxSource = sfx.gameObject.AddComponent<AudioSource>();

        ui = Fill(player.AddComponent<UI>());
        phone = player.AddComponent<RemoteContoller>();
        status = Fill(player.AddComponent<PlayerStatus>());
        status.uiScript = ui;
        footsteps = Fill(feet.AddComponent<PlayerFootsteps>());
        controller = player.AddComponent<ThirdPersonController>();
        controller.PlayerModel = model;
        controller.playerFootsteps = footsteps;
        controller.playerAudioManager = Fill(player.AddComponent<PlayerAudioManager>());
        Fill(controller);
        // This is set only after Fill(controller) has run. The footsteps target the game object of
        // the controller's animator component, not the model or the player.
        footsteps.TargetObject = controller.animatorComponent.gameObject;
        phone.thirdPersonControllerScript = controller;
        Fill(phone);

        inventory = player.AddComponent<Inventory>();
        pickUp = player.AddComponent<PickUpObjects>();
        inventory.playerTransform = player.transform;
        inventory.pickUpObjects = pickUp;
        Fill(inventory);
        pickUp.pc = controller;
        pickUp.inventorySystem = inventory;
        pickUp.uiScript = ui;
        pickUp.rc = phone;
        pickUp.sfxManager = sfx;
        pickUp.playerTransform = player.transform;
        pickUp.playerModel = model.transform;
        // The CharacterController is added this late and handed to pick-up as the player's own
        // collider, so the player object carries both it and the plain Collider added at the top.
        pickUp.playerObjCollider = player.AddComponent<CharacterController>();
        pickUp.interactionDistance = 3f;
        Fill(pickUp);
    }
}
