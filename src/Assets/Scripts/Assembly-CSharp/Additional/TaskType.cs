public enum TaskType
{
	None,
	Eat,
	KillPeacefulAnimal,
	KillPredator,
	KillBoss,
	MoveFemaleToHome,
	MakeAChild,
	GrowAChild
}
