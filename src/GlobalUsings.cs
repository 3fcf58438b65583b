// One type each for the names that the scripts reach by more than one path.
global using RoleLogicNew = GameLogicNew.RoleLogicNew;
global using ItemLogic = GameLogicNew.ItemLogic;
global using PANEL_NAME = UIEnum.PANEL_NAME;
global using StudyItemType = StudyItemContainerShell.ItemStructs.StudyItemType;
