// The select-character operation codes are reached under both names.
global using OpCodes = Common.SelectCharacterOperationCode;
