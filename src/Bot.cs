/*
 * An Animal driven by its path-finding ability: each frame, the path's world-space direction
 * becomes local input for the move ability. Bots register with BotManager in Start and remove
 * themselves on destroy, and allies and bosses get a coloured map mark.
 */
using UnityEngine;

public class Bot : Animal {
	MoveAbility moveAbility;
	PathFindAbility pathFindAbility;

	public bool mustLookOnTarget;

	Health health;

	void Start () {
		moveAbility = GetAbility<MoveAbility>();
		pathFindAbility = GetAbility<PathFindAbility>();
		if(BotManager.Instance != null)
			BotManager.Instance.bots.Add(this);

		CreateMark();
		health = GetAbility<Health>();
	}

	void CreateMark() {


		// Ally marks are green for children and yellow otherwise, bosses get red, and all other
		// bots get no mark.
		if(GetAbility<AllyAbility>()) {
			var mark = GamePrefabs.Instance.mapMark;
			mapMark = Instantiate(mark, transform.position, mark.transform.rotation) as GameObject;
			mapMark.transform.parent = LANRIDOR.GameManager.Instance.mapMarksContainer;
			
			var renderer = mapMark.GetComponentInChildren<Renderer>();
			var material = renderer.material;
			if(GetAbility<ChildAbility>()) {
				material.color = Color.green;
			} else {
				material.color = Color.yellow;
			}
		} else if (GetAbility<BossAbility>()) {
			var mark = GamePrefabs.Instance.mapMark;
			mapMark = Instantiate(mark, transform.position, mark.transform.rotation) as GameObject;
			mapMark.transform.parent = LANRIDOR.GameManager.Instance.mapMarksContainer;
			
			var renderer = mapMark.GetComponentInChildren<Renderer>();
			var material = renderer.material;
			material.color = Color.red;
		}

	}

	protected override void Update () {
		base.Update();
		var newMoveDirection = transform.InverseTransformDirection(pathFindAbility.moveDirection);
		// The local x and z of the direction become the x and y of moveDirection.
		moveAbility.moveDirection = new Vector3(newMoveDirection.x, newMoveDirection.z);
		// The bot turns toward its target only once the target is reached and while health is
		// above zero.
		if( mustLookOnTarget && pathFindAbility.TargetReached && health.Value > 0f)
			transform.LookAt( pathFindAbility.target.position.XZ( transform.position ) );
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		if(BotManager.Instance != null && BotManager.Instance.bots != null)
			BotManager.Instance.bots.Remove(this);
	}
}
